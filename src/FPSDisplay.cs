/*
 * Shows a smoothed frame time and frame rate in the top-left corner, only in debug builds, and
 * keeps the object alive across scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0f;

	void Start()
    {
        if (!Debug.isDebugBuild) {
          gameObject.SetActive(false);
        } else {
            DontDestroyOnLoad(gameObject);
        }
	}

	void Update()
	{
		// Exponential moving average: each frame moves the estimate 10% toward the new frame time,
		// so 0.020 followed by a 0.030 frame gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
