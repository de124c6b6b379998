/*
 * Shows the countdown on this object's material through a 512-square render texture. The countdown
 * starts in Start, and when it ends, AnimationStart is called on the Title component of the object
 * named Splash.
 */
using UnityEngine;

public class StartAnimation : MonoBehaviour {
  private HUDCountDown countDown;
  private RenderTexture texture;
  public Texture2D[] numberTextures;
  public Texture2D startTexture;

	void Awake () {
    // The texture size must match HUDCountDown's drawing square, which is also 512.
    texture = new RenderTexture(HUDCountDown.TEXTURE_SIZE, HUDCountDown.TEXTURE_SIZE, 24, RenderTextureFormat.ARGB32);
    GetComponent<Renderer>().material.mainTexture = texture;

    countDown = new HUDCountDown(new HUDCountDown.Params
                                 {
                                   numbers = numberTextures,
                                   start = startTexture,
                                   startCenterOffset = new Vector2(-50f, 0f),
                                   numberCenterOffset = new Vector2(160f, 0f)
                                 }, 1.2f);
	}

  void Start() {
    countDown.StartCountDown(delegate () {
      GameObject.Find("Splash").GetComponent<Title>().AnimationStart();
    });
  }

	void Update () {
    countDown.Update();
	}

  /// <summary>
  /// Draws into the texture with an identity GUI matrix, so the countdown's pixel coordinates land
  /// directly on texture pixels. The previous target and matrix are restored so later GUI draws
  /// reach the screen.
  /// </summary>
  void OnGUI() {
    RenderTexture backup = RenderTexture.active;
    RenderTexture.active = texture;
    Matrix4x4 backupMatrix = GUI.matrix;
    GUI.matrix = Matrix4x4.identity;

    GL.Clear(true, true, Color.clear);
    countDown.Draw();

    RenderTexture.active = backup;
    GUI.matrix = backupMatrix;
  }

  void OnDestroy() {
    // This component created the render texture, so it releases it here.
    Destroy(texture);
  }
}
