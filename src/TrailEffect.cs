using UnityEngine;

public class TrailEffect : MonoBehaviour {

    void Start() {

        var trails = GetComponent<TrailRenderer>();

        // Toggling and clearing drops trail points left from earlier positions.
        trails.enabled = false; // Make sure it's visible in the next frame (hides destroy problems) ..
        trails.enabled = true;
        trails.Clear();
    }
}
