using UnityEngine;

public class GuiRatioFixer : MonoBehaviour 
{
  /// <summary>
  /// Width is scaled by native ratio over screen ratio: on a 4:3 screen, 1.778 / 1.333 gives about
  /// 1.33 times the width.
  /// </summary>
  public float m_NativeRatio = 16.0f/9.0f;
 
  // Use this for initialization
  void Start () 
  {
    float ratio = (float)Screen.width/(float)Screen.height;
    Vector3 scale = transform.localScale;
    scale.x *= m_NativeRatio / ratio;
    transform.localScale = scale;
  }
 
  // Update is called once per frame
  void Update () 
  {
 
  }
}
