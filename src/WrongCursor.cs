/// <summary>
/// Spawns the wrong-cursor prefab on a hexagon at its altitude, links the cursor to its Animator
/// and plays the Wrong sound before returning the cursor.
/// </summary>
public class WrongCursor : AnimatedCursor {

  public static WrongCursor Create(HexagonController hexagon) {
    var gameObject = UnityHelper.CreatePrefab("cursors/wrongCursor/wrongCursorPrefab", hexagon.transform);
    gameObject.transform.localPosition = new UnityEngine.Vector3 (0, hexagon.GetAltitude(), 0);
    var cursor = gameObject.GetComponent<WrongCursor> ();
    cursor._animator = cursor.GetComponent<UnityEngine.Animator>();
    AudioManager.Play(AudioManager.Track.Wrong);
    return cursor;
  }
}
