/*
 * Scales this object with the screen against an 854×480 reference. Each frame it recomputes the
 * width and height ratios and multiplies a base of 89 by 50 by them. On an 854×480 screen the
 * scale is (89, 50, 1); at 1708×960 it is (178, 100, 1).
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {
    public float m_fScaleWidth;
    public float m_fScaleHeight;

    public int SCREEN_WIDTH = 854;
    public int SCREEN_HEIGHT = 480;

    void Awake()
    {
        m_fScaleWidth = (float)Screen.width / (float)SCREEN_WIDTH;
        m_fScaleHeight = (float)Screen.height / (float)SCREEN_HEIGHT;
    }

    // Use this for initialization
    void Start() {
      
    }

    // Update is called once per frame
    void Update() {
        m_fScaleWidth = (float)Screen.width / (float)SCREEN_WIDTH;
        m_fScaleHeight = (float)Screen.height / (float)SCREEN_HEIGHT;

        this.transform.localScale = new Vector3(89 * m_fScaleWidth, 50 * m_fScaleHeight, 1);
    }
}
