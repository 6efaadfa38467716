using UnityEngine;

/// <summary>
/// The drag-and-drop of NewHeartDAC under the name the tool scripts use.
/// </summary>
public class DragAndColide : NewHeartDAC {
}
