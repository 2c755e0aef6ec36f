/*
 * Keeps a crosshair GUITexture on this camera's view where the player's barrel points: a ray from
 * the muzzle uses its first hit.
 */
using UnityEngine;

//这个类单独挂载于需要包含准星的摄像机。

public class She_Xiang_Ji : MonoBehaviour
{
  //摄像机变换
  public static Transform tran_主摄像机;
  //准星texture
  public GUITexture gui_准星 = null;
  void Awake()
  {
    tran_主摄像机 = transform;
    gui_准星.transform.parent = null;
  }
  // Update is called once per frame
  void Update()
  {
    Gui_gui控制();
  }
  //准星texture控制。
  private void Gui_gui控制()
  {
    Ray ray = new Ray(WF_Tan_Ke.this_我方坦克.trans_炮口.position, WF_Tan_Ke.this_我方坦克.trans_炮口.forward);
    RaycastHit raycasthit;
    if (Physics.Raycast(ray, out raycasthit))
    {
      gui_准星.transform.position = camera.WorldToViewportPoint(raycasthit.point);
    }
    else
    {
      // When nothing is hit, it aims at a point 60 units ahead.
      gui_准星.transform.position = camera.WorldToViewportPoint(ray.GetPoint(60));
    }
  }
}
