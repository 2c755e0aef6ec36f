/*
 * Controls the player tank's reload, movement, turret aiming, firing, damage, death and revival.
 * While tank control is allowed and time runs, Update advances the reload and moves the tank from
 * tilt or W/S/A/D; the on-screen dial in She_Xian_Ji calls Cz_操作坦克 instead. Update then picks the
 * nearest enemy ahead and turns the turret and barrel toward the shared attack anchor. Firing,
 * damage and revival write to She_Xian_Ji's HUD, so that singleton must exist. Death freezes the
 * object and after 3 seconds switches the battle phase to the failure panel; Fh_复活 restores the
 * saved initial values.
 */
using UnityEngine;

//我方坦克单位的脚本，挂载到坦克的根物体(包裹具有刚体)
public class WF_Tan_Ke : MonoBehaviour
{

  /// <summary>
  /// Singleton set in Awake; She_Xian_Ji and She_Xiang_Ji read it.
  /// </summary>
  public static WF_Tan_Ke this_我方坦克;
  //我方单位的属性参数声明
  [HideInInspector]
  public int int_弹药初始值;//弹药初始值
  [HideInInspector]
  public int int_支援初始值;//空中支援初始值

  private float float_HP初始值 = 0f;//HP初始值
  private float float_移动速度初始值 = 0f;//移动速度初始值
  public int int_攻击力;
  [HideInInspector]
  public int int_弹药数 = 0;
  [HideInInspector]
  public int int_空中支援数 = 0;
  [HideInInspector]
  public float float_HP;
  [HideInInspector]
  public float float_移动速度;
  [HideInInspector]
  public float float_转向速度;
  /// <summary>
  /// Reload progress: firing needs it to be at least 1 and subtracts 1.
  /// </summary>
  [HideInInspector]
  public float float_装弹值 = 0f;//0 < float_装弹值 <= 1, 1 为满值
  /// <summary>
  /// Despite the name this is a rate added per second: 0.5 means a full reload takes 2 seconds.
  /// </summary>
  public float float_装弹时间 = 0f;//开火装弹速率。

  public AnimationCurve ani_引擎音量曲线 = null;
  public AnimationCurve ani_引擎音调曲线 = null;

  //指向根物体自身的锚点
  private Transform trans_参照锚点 = null;
  //坦克被击毁生成的废墟
  private Transform trans_已生成废墟 = null;
  //炮塔变换
  public Transform trans_炮塔 = null;
  //炮管变换
  public Transform trans_炮管 = null;
  //炮口变换
  public Transform trans_炮口 = null;
  //攻击锚点变换
  public Transform trans_攻击锚点 = null;
  
  //被摧毁后生成的废墟
  public Fei_Xu fei_xu_坦克废墟 = null;

  //坦克参数声明
  private float float_炮塔转速 = 50f;//坦克炮塔水平旋转速率
  //锚点坐标向量材料
  private Vector3 v3_当前角度 = new Vector3();//转动之前角度
  /// <summary>
  /// Local point 60 units straight ahead, where the attack anchor returns when no enemy is chosen.
  /// </summary>
  private Vector3 v3_攻击锚点初始位置=new Vector3(0,0,60);
  private Vector3 v3_目标角度 = new Vector3();//转动的目标角度
  /// <summary>
  /// Turret yaw is clamped to [float_转塔下限, float_转塔上限] in local euler degrees.
  /// </summary>
  public float float_转塔上限;//炮塔上限度
  public float float_转塔下限;//炮塔下限度
  public float float_炮管仰角上限;//炮管最大仰角
  public float float_炮管仰角下限;//炮管最小仰角
  //坦克炮管开火火花
  public Transform trans_开火火花 = null;
  //炮弹爆炸效果
  public Transform trans_爆炸 = null;
  /// <summary>
  /// Added to acceleration.z so the neutral phone tilt is shifted from flat; movement has a ±0.1
  /// dead band around that point.
  /// </summary>
  private float float_重力偏角量 = 0.6f;//手机重力检测偏角量
  //炮弹
  public Pao_Dan pd_炮弹 = null;

  /// <summary>
  /// Climbing speed falls linearly to zero at this nose-up pitch; see xqz_向前走.
  /// </summary>
  private float float_最大爬坡仰角=45f;
  // Use this for initialization
  void Awake()
  {
    name = "我方坦克";
    this_我方坦克 = this;
    // Puts the anchor at the same point as v3_攻击锚点初始位置.
    trans_攻击锚点.localPosition = new Vector3(0,0,60);
    // This child helper is moved onto each enemy so that its localPosition gives the enemy's
    // position in the tank's frame.
    trans_参照锚点 = new GameObject("参照锚点").transform;
    trans_参照锚点.parent = transform;
  }
  void Start()
  {
    float_移动速度初始值 = float_移动速度;
    // HP is tripled before the initial copies are taken, so revival restores the tripled value.
    float_HP*=3f;
    float_HP初始值 = float_HP;
    int_支援初始值 = int_空中支援数;
    int_弹药初始值 = int_弹药数;
    float_装弹值 = 0;
    // A centre of mass lowered 3 units below the origin makes the body harder to tip over.
    rigidbody.centerOfMass = new Vector3(0, -3, 0);
  }

  // Update is called once per frame
  void Update()
  {
    //当允许坦克被控制时，且游戏不为暂停状态
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可 && Time.timeScale > 0f)
    {
      //装弹值控制
      if (float_装弹值 < 1f)
      {
        // E.g. a rate of 0.5 at 0.02 s per frame adds 0.01 per frame; the frame after the value
        // passes 1, it is clamped to exactly 1.
        float_装弹值 += Time.deltaTime * float_装弹时间;
      }
      else
      {
        float_装弹值 = 1;
      }
      //如果是移动设备
      if (Application.platform == RuntimePlatform.Android && Quan_Ju.bool_重力开启)
      {
        Zl_重力操控();
      }
      else
      {
        pc_操控();
      }

      // Target selection runs before turret control so the turret turns toward this frame's
      // anchor.
      Zd_自动锁敌();
      Pt_炮塔控制();
    }
  }
  //按wsad键的控制。
  private void pc_操控()
  {
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可)
    {
      // W wins over S and A over D when both are held; each frame moves or turns by that frame's
      // share.
      if (Input.GetKey("w"))
      {
        xqz_向前走();
      }
      else if(Input.GetKey("s"))
      {
        xqz_向后走();
      }
      if (Input.GetKey("a"))
      {
        transform.Rotate(Vector3.up * Time.deltaTime * -float_转向速度);
      }
      else if(Input.GetKey("d"))
      {
        transform.Rotate(Vector3.up * Time.deltaTime * float_转向速度);
      }
    }
  }
  /* 供虚拟操作盘调用，传入触摸滑动的上下左右。
   */
  public void Cz_操作坦克(int int_操作相位)
  {
    // Codes outside the switch cause no move but still set the engine pitch.
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可)
    {
      switch (int_操作相位)
      {
        //左67~112
        case 4:
          transform.Rotate(Vector3.up * Time.deltaTime * -float_转向速度);
          break;
        //左上23~67
        case 7:
          transform.Rotate(Vector3.up * Time.deltaTime * -float_转向速度);
          xqz_向前走();
          break;
        //上0~23
        case 8:
          xqz_向前走();
          break;
        //右上23~67
        case 9:
          xqz_向前走();
          transform.Rotate(Vector3.up * Time.deltaTime * float_转向速度);
          break;
        //右67~112
        case 6:
          transform.Rotate(Vector3.up * Time.deltaTime * float_转向速度);
          break;
        //右下112~157
        case 3:
          transform.Rotate(Vector3.up * Time.deltaTime * float_转向速度);
          xqz_向后走();
          break;
        //下157~180
        case 2:
          xqz_向后走();
          break;
        //左下112~157
        case 1:
          xqz_向后走();
          transform.Rotate(Vector3.up * Time.deltaTime * -float_转向速度);
          break;
      }
      audio.pitch = 1.3f;
    }
  }
  //重力传感控制(左右转向，前进后退)
  private void Zl_重力操控()
  {
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可)
    {
      // The tank drives forward when z+0.6 < −0.1 and reverses when it is > 0.1; e.g. z = −0.8
      // gives −0.2, so forward. Turning is proportional to −acceleration.y.
      if (Input.acceleration.z + float_重力偏角量 < -0.1f)
      {
        xqz_向前走();
      }
      else if (Input.acceleration.z + float_重力偏角量 > 0.1f)
      {
        xqz_向后走();
      }
      transform.Rotate(Vector3.up * Time.deltaTime * float_转向速度 * -Input.acceleration.y);
    }
    //设置引擎声音的音调
    if (Quan_Ju.bool_声音开启)
    {
      // Pitch and volume are sampled from the curves at the same tilt value that drives movement.
      audio.pitch = ani_引擎音调曲线.Evaluate(Input.acceleration.z + float_重力偏角量);
      audio.volume= ani_引擎音量曲线.Evaluate(Input.acceleration.z + float_重力偏角量);
    }

  }
  //炮塔控制（锚点）
  private void Pt_炮塔控制()
  { 
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可)
    {
      //将炮塔转向目标点 y轴
      v3_当前角度 = trans_炮塔.localEulerAngles;
      trans_炮塔.LookAt(trans_攻击锚点);
      // Only the yaw of the LookAt result, plus 180°, is kept as the target; the turret then
      // approaches it at 50°/s and is clamped to its limits.
      trans_炮塔.localEulerAngles = new Vector3(0, trans_炮塔.localEulerAngles.y + 180);
      v3_目标角度 = trans_炮塔.localEulerAngles;
      trans_炮塔.localEulerAngles = new Vector3
      (
        0,
        Mathf.Clamp(
          Mathf.MoveTowards(v3_当前角度.y, v3_目标角度.y, float_炮塔转速 * Time.deltaTime),
          float_转塔下限,
          float_转塔上限
        )
      );

      //将炮管转向目标点 x轴
      v3_当前角度 = trans_炮管.localEulerAngles;
      trans_炮管.LookAt(trans_攻击锚点);
      v3_目标角度 = trans_炮管.localEulerAngles;
      // Barrel pitch approaches its target at 100°/s, with yaw fixed at 180.
      trans_炮管.localEulerAngles = new Vector3(Mathf.MoveTowardsAngle(v3_当前角度.x, v3_目标角度.x, float_炮塔转速 * Time.deltaTime * 2), 180, 0);
      //炮管仰角上下限
      if (trans_炮管.localEulerAngles.x > float_炮管仰角下限)
      {
        if (trans_炮管.localEulerAngles.x < float_炮管仰角上限)
        {
          if (trans_炮管.localEulerAngles.x > 180)
          {
            trans_炮管.localEulerAngles = new Vector3(float_炮管仰角上限, trans_炮管.localEulerAngles.y, trans_炮管.localEulerAngles.z);
          }
          else
          {
            trans_炮管.localEulerAngles = new Vector3(float_炮管仰角下限, trans_炮管.localEulerAngles.y, trans_炮管.localEulerAngles.z);
          }
        }
      }

    }
  }
  //供坦克开火键函数。点击按键，即可触发单次开火方法。
  /*
   * 1：点击开火按键
   */
  public void Kh_开火()
  {
    //三个条件 1：可操作 2:装弹够一次开火量 3：还有弹药 
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可 && float_装弹值 >= 1f && int_弹药数 > 0)
    {//开炮
      RaycastHit raycasthit;//射线碰撞点参数
      //以坦克中心到炮口的射线碰撞线上的物体作为参考依据
      if (Physics.Raycast(transform.position, trans_炮口.position - transform.position, out raycasthit, Vector3.Distance(trans_炮口.position, transform.position)))
      {
        //如果碰撞到的物体名称是 敌方坦克
        if(raycasthit.collider.name=="敌方坦克"){
          //生成开火火花
          Instantiate(trans_开火火花, trans_炮口.position, trans_炮口.rotation);
          //生成炮弹，赋值炮弹的攻击力
          Pao_Dan i=(Pao_Dan)Instantiate(pd_炮弹, trans_炮口.position, trans_炮口.rotation);
          // The shell carries the tank's attack value.
          i.int_攻击力 = int_攻击力;
        }else{
          //炮弹直接命中其他物体
          Instantiate(trans_爆炸,raycasthit.point,transform.rotation);
        }
      }
      else
      {//炮口前无障碍物
        //生成开火火花
        Instantiate(trans_开火火花, trans_炮口.position, trans_炮口.rotation);
        //生成炮弹，赋值炮弹的攻击力
        Pao_Dan i = (Pao_Dan)Instantiate(pd_炮弹, trans_炮口.position, trans_炮口.rotation);
        i.int_攻击力 = int_攻击力;
      }
      //装弹值自减1
      float_装弹值--;
      //弹药数自减1 
      int_弹药数--;
      //主摄像机专有装弹指示文本刷新。
      She_Xian_Ji.this_主摄像机.text_弹药数.text = "" + int_弹药数;
    }//if的结束。
  }//开火方法的结束。
  //自动锁敌锚点变换方式
  private void Zd_自动锁敌()
  {
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可)
    {
      //初始化范围
      float float_最短距离 = 60f;
      // The search range starts at 60 and shrinks to each accepted distance, so the nearest enemy
      // within 60 units wins.
      bool bool_发现最近目标 = false;
      foreach (Transform i in Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz)
      {
        // Null entries in the enemy array are skipped.
        if (i != null)
        {
          //需要遍历参与者，将坦克物体临时赋给参照锚点
          trans_参照锚点.position = i.position;
          /* Ⅰ判断坦克物体是否在前方90°角内,Ⅱ判断坦克物体是否比已发现的目标更近（最远60米）*/
          if (Vector3.Angle(new Vector3(trans_参照锚点.localPosition.x, 0, trans_参照锚点.localPosition.z), Vector3.forward) < 45 )//水平夹角
          {
            // An enemy must lie within 45° of forward on the horizontal plane; e.g. local
            // (30,5,30) is exactly 45° and is rejected.
            if ( Vector3.Distance(transform.position, trans_参照锚点.position) < float_最短距离)//3d距离
            {//判断完毕
              //如果上述判断通过，将攻击锚点的位置赋值给该坦克
              float_最短距离 = Vector3.Distance(transform.position, trans_参照锚点.position);
              trans_攻击锚点.position = trans_参照锚点.position;
              bool_发现最近目标 = true;
            }
          }
        }
      }
      // With no target, the anchor returns to 60 units ahead and the turret recentres.
      if (bool_发现最近目标==false)
      {
        //还原攻击锚点的坐标
        trans_攻击锚点.localPosition = v3_攻击锚点初始位置;
      }
    }
  }
  //供AI函数调用的被攻击判定
  private void Bg_被攻击(int int_攻击力)
  {
    if (Zhan_Chang_Guan_Li.this_战场管理器.bool_坦克控制许可)
    {
      //血量判定
      float_HP -= int_攻击力;
      //扣血指示条渐进
      if (She_Xian_Ji.this_主摄像机.trans_扣血指示条.localScale.x < 11f)
      {
        // Bar width is 11 times the fraction of HP lost: 300 initial with 150 left gives 5.5. Once
        // the width reaches 11, later hits hold it at 11.
        She_Xian_Ji.this_主摄像机.trans_扣血指示条.localScale = new Vector3(11f * (1 - float_HP / float_HP初始值), 0.7f, 1);
      }
      else
      {
        She_Xian_Ji.this_主摄像机.trans_扣血指示条.localScale = new Vector3(11f, 0.7f, 1);
      }
      //如果HP鉴定为0且进程没发生切换
      if (float_HP <= 0 && !IsInvoking("Qh_切换进程"))
      {
        //生成废墟
        Fei_Xu feiXu = (Fei_Xu)Instantiate(fei_xu_坦克废墟, transform.position, transform.rotation);
        // The wreck is kept in trans_已生成废墟 so Fh_复活 can destroy it; the IsInvoking check above
        // stops hits during the 3-second wait from spawning more wrecks.
        feiXu.bool_不灭 = true;
        trans_已生成废墟 = feiXu.transform;
        //冻结坦克
        gameObject.SetActiveRecursively(false);
        //装弹值归零
        float_装弹值 = 0;
        //坦克速度归零
        float_移动速度 = 0;
        //3秒后切换进程
        Invoke("Qh_切换进程", 3f);
      }
    }
  }
  //切换进程
  private void Qh_切换进程()
  {
    //显示失败界面
    Zhan_Chang_Guan_Li.enum_战场进程 = ENUM_战场进程.失败面板;
  }
  /* 复活。无参数。清除废墟和坦克复位、指示条刷新和解冻坦克行为。
   */
  public void Fh_复活()
  {
    //摧毁生成的坦克废墟 
    Destroy(trans_已生成废墟.gameObject);
    //坦克速度复原
    float_移动速度 = float_移动速度初始值;
    //空投复原
    int_空中支援数 = int_支援初始值;
    //弹药复原
    int_弹药数 = int_弹药初始值;
    //血量复原
    float_HP = float_HP初始值;
    //扣血指示条复原
    She_Xian_Ji.this_主摄像机.trans_扣血指示条.localScale = new Vector3(0f, 1f, 1);
    //装弹指示刷新
    She_Xian_Ji.this_主摄像机.text_弹药数.text = "" + int_弹药数;
    
    // Fh_复活 expects a wreck from an earlier death. Reactivation waits 0.5 s after the reset.
    Invoke("Jd_解冻坦克", 0.5f);
  }
  //吃了击杀单位爆炸出来的补给包发生的函数
  public void Hd_获得奖励(){
    // Adds five shells, with no upper cap.
    int_弹药数+=5;
  }
  
  //解冻坦克行为
  private void Jd_解冻坦克()
  {
    // Reactivates the tank and all its children.
    gameObject.SetActiveRecursively(true);
  }
  
  

  //向前走角度限制
  private void xqz_向前走()
  {
    RaycastHit hit;//射线碰撞点参数
    // The speed factor is 1 − clamp(nose-up pitch, 0, 45)/45: pitch euler 340 is 20° up, giving
    // about 0.56 speed, while nose-down keeps full speed. The ray reaches 4 units plus this
    // frame's step, and anything in it blocks the move unless tagged CanMove.
    if (Physics.Raycast(transform.position, transform.forward, out hit, 4f+Time.deltaTime*float_移动速度*(1-Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.x,0),0,float_最大爬坡仰角)/float_最大爬坡仰角)))
    {
      if (hit.collider.tag=="CanMove")
      {
        transform.Translate(Vector3.forward * Time.deltaTime * float_移动速度 * (1 - Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.x, 0), 0, float_最大爬坡仰角) / float_最大爬坡仰角));
      }
    }else{
    transform.Translate(Vector3.forward * Time.deltaTime * float_移动速度 * (1 - Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.x, 0), 0, float_最大爬坡仰角) / float_最大爬坡仰角));  
    }
  }
  //向后走角度限制
  private void xqz_向后走()
  {
    RaycastHit hit;//射线碰撞点参数
    // This mirrors the forward case: DeltaAngle's arguments are swapped, so a nose-down pitch
    // slows reversing, and the probe reaches 3 units plus the step.
    if (Physics.Raycast(transform.position, -1 * transform.forward, out hit, 3f + Time.deltaTime * float_移动速度 * (1 - Mathf.Clamp(Mathf.DeltaAngle(0, transform.eulerAngles.x), 0, float_最大爬坡仰角) / float_最大爬坡仰角)))
    {
      if (hit.collider.tag == "CanMove")
      {
        transform.Translate(Vector3.forward * Time.deltaTime * -float_移动速度 * (1 - Mathf.Clamp(Mathf.DeltaAngle(0, transform.eulerAngles.x), 0, float_最大爬坡仰角) / float_最大爬坡仰角));
      }
    }
    else
    {
      transform.Translate(Vector3.forward * Time.deltaTime * -float_移动速度 * (1 - Mathf.Clamp(Mathf.DeltaAngle(0, transform.eulerAngles.x), 0, float_最大爬坡仰角) / float_最大爬坡仰角));
    }
  }

}
