using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FadeEffect : MonoBehaviour {

	public Image fadeImage;
	public float fadeSpeed = 0.8f;

	private float alpha = 0f;
	private int fadeDir = 0;

	// 1 fades to black, -1 from black.
	public void BeginFade(int direction){
		fadeDir = direction;
	}

	void Update () {
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
		Color c = fadeImage.color;
		c.a = alpha;
		fadeImage.color = c;
		// Once faded to black, the grid scene loads the level chosen in the menu.
		if(fadeDir == 1 && alpha == 1f){
			fadeDir = 0;
			SceneManager.LoadScene ("Scenes/Grid");
		}
	}
}
