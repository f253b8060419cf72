using UnityEngine;

/// <summary>
/// Orientation which is passed to on UniWebViewOrientationChanged event.
/// </summary>
public enum UniWebViewOrientation {

  /// <summary>
  /// Device is in portiat orientation.
  /// </summary>
  Portrait = 0,
  
  /// <summary>
  /// Device is in landscape orientation.
  /// </summary>
  LandScape = 1

}
