using UnityEngine;

/// <summary>
/// The ends of UniWebView.
/// </summary>
public enum UniWebViewTransitionEdge {
  /// <summary>
  /// No instance. Only used as default parameter value in UniWebView show and hide transition.
  /// </summary>
  None = 0,

  /// <summary>
  /// The top edge of UniWebView
  /// </summary>
  Top = 1,

  /// <summary>
  /// The left edge of UniWebView
  /// </summary>
  Left = 2,

  /// <summary>
  /// The bottom edge of UniWebView.
  /// </summary>
  Bottom = 3,

  /// <summary>
  /// The right edge of UniWebView.
  /// </summary>
  Right = 4
}
