using UnityEngine;

/// <summary>
/// The idle pulse of ScaleTo under the name the stage and tool scripts use.
/// </summary>
public class ScaleUpDown : ScaleTo {
}
