/*
 * Draws a countdown with immediate-mode GUI in a 512-pixel square, over a fixed start image. Each
 * number fades in while shrinking to its normal size, holds, then fades out while shrinking to
 * nothing. StartCountDown begins at the last number texture. Update moves to the next phase when
 * the timer runs out, and Draw paints the current phase, so the caller must call Update every
 * frame and Draw from OnGUI. When the number at index 0 has faded out, the completion callback
 * runs and the countdown turns off.
 */
using UnityEngine;

public class HUDCountDown {
  /// <summary>
  /// A fade lasts 0.25 s and _invFadeTime is 4, so the timer times 4 runs from 1 down to 0 across a
  /// fade.
  /// </summary>
  private const float FADE_TIME = 1f / 4f;  // timer = 1.0
  private const float IDLE_TIME = 1f / 2f;  // timer = 1.0

  [System.Serializable]
  public class Params {
    public Texture2D[] numbers;
    public Texture2D start;
    public Vector2 startCenterOffset = Vector2.zero;
    public Vector2 numberCenterOffset = Vector2.zero;
    public float maxNumberScale = 2f;
    public float defaultNumberScale = 1f;
  }
  private Params _params;

  private enum Mode {
    Disable = 0,
    FadeIn,
    Idle,
    FadeOut
  }
  public delegate void OnCountDownCompletion();
  private OnCountDownCompletion _completion;

  static readonly public int TEXTURE_SIZE = 512;

  private float _timer;
  private int _numberImageIndex;
  private float _invFadeTime;
  private Mode _mode;
  /// <summary>
  /// Setting a phase adds its length to the timer instead of resetting it, so any time the last
  /// phase overshot is taken from the next one; Disable adds nothing.
  /// </summary>
  private Mode mode {
    get { return _mode; }
    set {
      _mode = value;
      switch (_mode) {
        case Mode.FadeIn:
        case Mode.FadeOut:
          _timer += FADE_TIME;
          break;
        case Mode.Idle:
          _timer += IDLE_TIME;
          break;
      }
    }
  }

  /// <summary>
  /// The base scale follows screen width against 1280, halved: a 1920-pixel-wide screen gives 0.75.
  /// </summary>
  public HUDCountDown(Params param) : this(param, (Screen.width / 1280f) * 0.5f) {
  }

  private float _baseScale = 1.0f;
  public HUDCountDown(Params param, float baseScale) {
    _params = param;
    _invFadeTime = 4.0f;
    _baseScale = baseScale;
  }

  public void StartCountDown(OnCountDownCompletion completion) {
    // Calls made while a countdown is running are ignored; numbers must hold at least one texture,
    // since the one at Length-1 is drawn first.
    if (mode != Mode.Disable) return;

    _numberImageIndex = _params.numbers.Length - 1;  // 3,2,1
    _completion = completion;
    SetNextMode();
  }

  public void EndCountDown() {
    if (_completion != null) {
      // The callback runs while the mode is still not Disable, so a StartCountDown call from
      // inside it is ignored.
      _completion();
    }
    _completion = null;
    mode = Mode.Disable;
  }

  public void Update() {
    if (mode == Mode.Disable) return;

    _timer -= Time.deltaTime;
    // Only one phase advances per frame; a large overshoot leaves the timer negative, and the next
    // frame advances again.
    if (_timer <= 0f) {
      SetNextMode();
    }
  }

  public void Draw() {
    if (mode == Mode.Disable) return;

    switch (mode) {
      case Mode.FadeIn:
        DrawFadeIn();
        break;
      case Mode.Idle:
        DrawIdle();
        break;
      case Mode.FadeOut:
        DrawFadeOut();
        break;
    }
  }

  private void DrawStart() {
    Texture2D image = _params.start;
    float width = image.width * _baseScale;
    float height = image.height * _baseScale;
    // Centres the image in the 512 square and then shifts it by the offset: a 200-wide image gives
    // 156 plus the offset.
    float wx = (TEXTURE_SIZE - width) * 0.5f + _params.startCenterOffset.x;
    float wy = (TEXTURE_SIZE - height) * 0.5f + _params.startCenterOffset.y;

    GUI.DrawTexture(new Rect(wx, wy, width, height), image);
    GUI.DrawTexture(new Rect(wx, wy, width, height), null); // clear stencil
  }

  private void DrawFadeIn() {
    DrawStart();

    // timer=1.0~0.0
    float t = _timer * _invFadeTime;  // t goes 0.0 as it fade
    // Opacity rises from 0 to 1 as t falls from 1 to 0.
    float alpha = 1 - t;

    // save
    Color c = GUI.color;
    GUI.color = new Color(1f, 1f, 1f, alpha);
    // The scale moves from maxNumberScale to defaultNumberScale: with 2 and 1, t = 0.5 gives 1.5.
    float ns = (_params.maxNumberScale - _params.defaultNumberScale) * t + _params.defaultNumberScale;

    Texture2D image = _params.numbers[_numberImageIndex];
    float width = image.width * _baseScale * ns;
    float height = image.height * _baseScale * ns;
    float wx = (TEXTURE_SIZE - width) * 0.5f + _params.numberCenterOffset.x;
    float wy = (TEXTURE_SIZE - height) * 0.5f + _params.numberCenterOffset.y;
    
    GUI.DrawTexture(new Rect(wx, wy, width, height), image);

    // restore
    GUI.color = c;
  }

  private void DrawIdle() {
    DrawStart();

    Texture2D image = _params.numbers[_numberImageIndex];
    float width = image.width * _baseScale;
    float height = image.height * _baseScale;
    float wx = (TEXTURE_SIZE - width) * 0.5f + _params.numberCenterOffset.x;
    float wy = (TEXTURE_SIZE - height) * 0.5f + _params.numberCenterOffset.y;

    GUI.DrawTexture(new Rect(wx, wy, width, height), image);
  }

  private void DrawFadeOut() {
    DrawStart();

    // timer=1.0~0.0
    float t = _timer * _invFadeTime;  // t goes 0.0 as it fade
    float alpha = t;

    // save
    Color c = GUI.color; 
    GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
    // The number shrinks from defaultNumberScale to 0 while it fades out.
    float ns = _params.defaultNumberScale * t;
    Texture2D image = _params.numbers[_numberImageIndex];
    float width = image.width * _baseScale * ns;
    float height = image.height * _baseScale * ns;
    float wx = (TEXTURE_SIZE - width) * 0.5f + _params.numberCenterOffset.x;
    float wy = (TEXTURE_SIZE - height) * 0.5f + _params.numberCenterOffset.y;
    
    GUI.DrawTexture(new Rect(wx, wy, width, height), image);

    // restore
    GUI.color = c;
  }

  private void SetNextMode() {
    switch (mode) {
      case Mode.Disable:
        // Starts from zero, so the first fade-in gets exactly 0.25 s, whatever timer value a
        // finished countdown left behind.
        _timer = 0;
        mode = Mode.FadeIn;
        break;
      case Mode.FadeIn:
        mode = Mode.Idle;
        break;
      case Mode.Idle:
        mode = Mode.FadeOut;
        break;
      case Mode.FadeOut:        
        _numberImageIndex--;
        // Three number textures show as indices 2, 1, 0, each for 0.25 + 0.5 + 0.25 s, so the
        // countdown takes 3 s in all.
        if (_numberImageIndex < 0) {
          EndCountDown();
        } else {
          mode = Mode.FadeIn;
        }
        break;
    }
  }
}
