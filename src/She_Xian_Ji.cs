/*
 * Drives the main camera's in-battle HUD and input. Awake publishes the singleton and builds the
 * on-screen tank dial at the bottom-left. Start relies on WF_Tan_Ke.this_我方坦克 and
 * Zhan_Chang_Guan_Li.this_战场管理器 already being set; it fills the counters and places the UI roots
 * at viewport corners. Each frame, while tank control is allowed and time runs, Update refreshes
 * the bars and turns dial touches into direction codes for WF_Tan_Ke.Cz_操作坦克. In every frame it
 * also refreshes the counters and purchase buttons and raycasts taps or clicks, sending Jf_击发 to
 * whatever object is hit, which is how buttons such as ZCJM_An_Niu react.
 */
using UnityEngine;

//这个类挂载到主摄像机。
public class She_Xian_Ji : MonoBehaviour
{

  //单例模式 供外部调用
  public static She_Xian_Ji this_主摄像机 = null;
  //我方坦克
  WF_Tan_Ke wftk_我方坦克 = null;

  public GameObject 购买炮弹按钮;
  public GameObject 购买支援按钮;
  public GameObject 购买炮弹窗口;
  public GameObject 购买支援窗口;

  // 支援数显示文本
  public TextMesh text_支援数 = null;
  // 弹药数显示文本
  public TextMesh text_弹药数 = null;
  //歼敌数显示文本
  public TextMesh text_歼敌数 = null;
  //任务提示文本
  public TextMesh text_任务提示 = null;
  //扣血指示条。
  public Transform trans_扣血指示条 = null;
  //开火进度条。
  public Transform trans_开火指示条 = null;
  //暂停按钮根轴。
  public Transform trans_暂停根轴 = null;
  //开火按钮根轴。
  public Transform trans_开火根轴 = null;
  //地图面板根轴。
  public Transform trans_地图根轴 = null;
  //空中轰炸根轴。
  public Transform trans_导弹根轴 = null;
  //暂停面板
  public GameObject game_暂停面板 = null;
  public GameObject game_失败面板 = null;
  public GameObject game_胜利面板 = null;
  //暂停游戏按钮
  public GameObject game_暂停按钮 = null;
  //炮弹按钮
  public GameObject game_炮弹按钮 = null;
  //导弹按钮
  public GameObject game_导弹按钮 = null;
  public GameObject game_激活面板 = null;
  public GameObject game_炮塔控制盘 = null;
  public GameObject game_切出式暂停面板 = null;
  //轰炸次数显示，1~10
  public GameObject[] trans_轰炸指示条;

  //控制盘心屏幕坐标
  private Vector3 v3_炮塔盘心屏幕坐标;
  public TextMesh AddMoneyMesh;

  public TextMesh WinAddMoneyMesh;

  public TextMesh BulletPrice;

  public TextMesh AirPrice;
  void Awake()
  {
    // The dial's side is half the screen height in pixels; e.g. a 720 px tall screen gives a 360
    // px square whose centre, (180,180), is stored below for the touch maths.
    float float_控制盘尺寸 = camera.pixelHeight/2;
    
    this_主摄像机 = this;
    // Detaching the dial and zeroing its position makes the GUITexture's pixelInset count from the
    // screen's bottom-left corner, so the same rectangle serves as the touch hit area in Dj_点击屏幕.
    game_炮塔控制盘.transform.parent=null;
    game_炮塔控制盘.transform.position=new Vector3(0, 0);
    game_炮塔控制盘.guiTexture.pixelInset=new Rect(0,0,float_控制盘尺寸,float_控制盘尺寸);
    v3_炮塔盘心屏幕坐标 = new Vector3(float_控制盘尺寸 / 2, float_控制盘尺寸 / 2);
  }
  // Use this for initialization
  void Start()
  {
    wftk_我方坦克 = WF_Tan_Ke.this_我方坦克;
    text_弹药数.text = "" + wftk_我方坦克.int_弹药数;
    text_支援数.text = "" + wftk_我方坦克.int_空中支援数;
    //修改最大帧时间。
    Time.maximumDeltaTime = 0.5f;
    //重定位UI.
    trans_暂停根轴.position = camera.ViewportToWorldPoint(new Vector3(1f, 1f, 0.15f));
    // Viewport (0.95,0.05) is near the bottom-right corner; z is the distance in front of the
    // camera, so each root sits just ahead of the view.
    trans_开火根轴.position = camera.ViewportToWorldPoint(new Vector3(0.95f, 0.05f, 0.15f));
    trans_地图根轴.position = camera.ViewportToWorldPoint(new Vector3(0f, 1f, 0.2f));
    trans_导弹根轴.position = camera.ViewportToWorldPoint(new Vector3(0.95f, 0.4f, 0.15f));
    //刷新任务情况
    if(Zhan_Chang_Guan_Li.this_战场管理器.int_过关条件==0){
      // Condition 0 is the kill-count mission, whose target is the number of enemies left at
      // start; any other value shows the special-mecha mission.
      text_任务提示.text = "Mission：Kill " + Zhan_Chang_Guan_Li.this_战场管理器.int_敌人残量 + " enemy tanks.";
    }else{
      text_任务提示.text = "Mission：Destroy enemy's special mecha.";
    }
    //初始化歼敌数.
    text_歼敌数.text = "Kills：" + 0 + "/" + Zhan_Chang_Guan_Li.this_战场管理器.int_敌人残量;
    // The kill counter stays hidden for the first 10 seconds while the mission prompt shows; Dj_冻结
    // then swaps the two.
    text_歼敌数.gameObject.active = false;
    Invoke("Dj_冻结", 10f);// 10s后解冻text_歼敌数 
  }
  // 解冻text_歼敌数。
  private void Dj_冻结()
  {
    text_任务提示.gameObject.active = false;
    text_歼敌数.gameObject.active = true;
  }


  // Update is called once per frame
  void Update()
  {
    //如果允许坦克操控，并且游戏不为暂停状态。
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可 && Time.timeScale > 0f)
    {
      // Reload progress 0..1 slides the bar texture vertically by 0..0.5, so a full reload shows
      // the second half of the texture.
      trans_开火指示条.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, wftk_我方坦克.float_装弹值 * 0.5f));
      ///////////////下面的for控制轰炸指示条///////////////
      for (int int_遍历条 = 1; int_遍历条 < 11; int_遍历条++)
      {
        // Bar n is lit when n ≤ floor(zhuangdanzhi); e.g. 3.7 lights bars 1–3 (indices 0–2) and
        // hides 4–10, so the array needs at least ten entries.
        if (int_遍历条 > Mathf.FloorToInt(Kong_Zhong_Zhi_Yuan.zhuangdanzhi))
        {
          trans_轰炸指示条[int_遍历条 - 1].active = false;
        }
        else
        {
          trans_轰炸指示条[int_遍历条 - 1].active = true;
        }
      }
      ///////////////上面的for控制轰炸指示条///////////////

      //调用点击屏幕函数。
      Dj_点击屏幕();
    }

    // 刷新支援数
    text_支援数.text = "" + wftk_我方坦克.int_空中支援数;
    // Each purchase button shows only while its matching stock is used up (≤ 0) and hides again
    // once restocked.
    购买支援按钮.SetActiveRecursively(wftk_我方坦克.int_空中支援数 <=0);
    购买炮弹按钮.SetActiveRecursively(wftk_我方坦克.int_弹药数 <= 0);

    AddMoneyMesh.text=Quan_Ju.Money.ToString();
    if(game_胜利面板.active)
    {
      
      // Integer arithmetic binds before the string concatenation: level ID 2 gives 200*3/2 = 300,
      // shown as "+300".
      WinAddMoneyMesh.text = "+" +200 * (Quan_Ju.int_所选关卡ID+1)/2;
    }

    // The selected tank's enum value minus one indexes the price arrays, so the tank with value 1
    // reads element 0.
    BulletPrice.text = Quan_Ju.Price_Bullets[(int)Quan_Ju.enum_所选坦克-1].ToString();
    AirPrice.text = Quan_Ju.Price_Air[(int)Quan_Ju.enum_所选坦克-1].ToString();

    //射线检测
    Sx_射线传递();
  }

  // 
  private void Dj_点击屏幕()
  {
    //如果平台是安卓
    if (Application.platform == RuntimePlatform.Android && !Quan_Ju.bool_重力开启)
    {
      // Engine pitch is reset to 0.8 each frame here; Cz_操作坦克 sets it to 1.3 when a dial touch
      // moves the tank, so pitch drops back in frames with no such touch.
      wftk_我方坦克.audio.pitch = 0.8f;

      //获取触屏数
      foreach (Touch i in Input.touches)
      {
        //如果手指静止按住或者滑动
        if (i.phase == TouchPhase.Stationary || i.phase == TouchPhase.Moved)
        {
          //手指位置向量化,并转换到炮塔控制盘的坐标系下。
          Vector3 v3_手指位置_炮塔控制盘坐标=(new Vector3(i.position.x,i.position.y)-v3_炮塔盘心屏幕坐标);
          // The finger's distance from the dial centre is divided by the dial width; with a 360 px
          // dial, a touch 30 px from centre gives 0.083, below 0.1, and is ignored.
          float float_偏心距=0;
          float float_手角度=0;
          int int_上下左_料键位=0;
          //判断手指位置是否包含在控制盘内
          if (game_炮塔控制盘.guiTexture.pixelInset.Contains(new Vector3(i.position.x,i.position.y)))
          {
            //得到手指位置到控制盘心的距离与控制盘宽度之比。
            float_偏心距 = Vector3.Distance(new Vector3(i.position.x, i.position.y), v3_炮塔盘心屏幕坐标)
                  / game_炮塔控制盘.guiTexture.pixelInset.width;
            //偏心距太小时，无效操作，忽略。0.1是手指正常点击偏移量。
            if(float_偏心距>0.1)
            {
              // Angle is measured from screen-up, 0–180°, and the sign of x picks left or right;
              // e.g. a finger offset (+50,+50) is 45° on the right, giving code 9, which moves
              // forward and turns right.
              float_手角度 = Vector3.Angle(v3_手指位置_炮塔控制盘坐标, Vector3.up);
              if (float_手角度 < 23f)// 0°～23°
              {
                int_上下左_料键位 = 8;
              }
              else if (float_手角度 < 67f && v3_手指位置_炮塔控制盘坐标.x > 0)//23°～67° 右方
              {
                int_上下左_料键位 = 9;
              }
              else if (float_手角度 < 67f)// 23°～67° 左方
              {
                int_上下左_料键位 = 7;
              }
              else if (float_手角度 < 112f && v3_手指位置_炮塔控制盘坐标.x > 0)//67°～112° 右方
              {
                int_上下左_料键位 = 6;
              }
              else if (float_手角度 < 112f)//67°～112° 左方
              {
                int_上下左_料键位 = 4;
              }
              else if (float_手角度 < 157f && v3_手指位置_炮塔控制盘坐标.x > 0)//112°～157° 右方
              {
                int_上下左_料键位 = 3;
              }
              else if (float_手角度 < 157f)//112°～157° 左方
              {
                int_上下左_料键位 = 1;
              }
              else //157°～180°
              {
                int_上下左_料键位 = 2;
              }
              // Called once per qualifying finger per frame, so two fingers on the dial apply two
              // moves in that frame.
              wftk_我方坦克.Cz_操作坦克(int_上下左_料键位);
            }
          }
        }
      }
    }
  }

  /* 射线传递函数（处理触屏和鼠标左键事件）。
   * 功能：
   * 1：获得射线至点击位置。
   * 2：找到与射线产生交点的物体。
   * 3：按下时调用命中物体机能函数Jf_击发。
   */
  private void Sx_射线传递()
  {
    //如果是移动设备
    if (Application.platform == RuntimePlatform.Android)
    {
      foreach (Touch i in Input.touches)
      {
        if (i.phase == TouchPhase.Began)
        {
          // Only touches that began this frame cast a ray, so holding a finger on a button
          // triggers it once; each new finger casts its own ray.
          Ray ray = camera.ScreenPointToRay(new Vector3(i.position.x, i.position.y, 0));
          RaycastHit raycasthit;
          if (Physics.Raycast(ray, out raycasthit) && !Quan_Ju.bool_屏蔽界面操控)
          {//通知射线命中的物体。
            // DontRequireReceiver lets the ray hit scenery without error; only objects defining
            // Jf_击发 respond, and nothing is sent while bool_屏蔽界面操控 is set.
            raycasthit.collider.SendMessage("Jf_击发",SendMessageOptions.DontRequireReceiver);
          }
        }
      }
    }
    //如果不是移动设备
    else
    {
      //如果按下了左键。
      if (Input.GetButtonDown("Fire1"))
      {
        // On desktop, a Fire1 press sends the same Jf_击发 message from the mouse position.
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycasthit;
        if (Physics.Raycast(ray, out raycasthit) && !Quan_Ju.bool_屏蔽界面操控)
        {//通知射线命中的物体。
          raycasthit.collider.SendMessage("Jf_击发", SendMessageOptions.DontRequireReceiver);
        }
      }
    }
  }
}
