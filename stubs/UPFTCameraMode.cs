// Stand-in for the VR viewer's camera-mode enum.
public enum UPFTCameraMode {
  SingleView = 0,
  TwoEyeView = 1,
}
