/*
 * Stops the particle emitter from emitting float_延时时间 seconds after Start.
 */
using UnityEngine;

public class Yan_Shi : MonoBehaviour
{
  public float float_延时时间;
  void Start()
  {
    Invoke("Tz_停止发射粒子", float_延时时间);
  }
  private void Tz_停止发射粒子()
  {
    particleEmitter.emit = false;
  }
}
