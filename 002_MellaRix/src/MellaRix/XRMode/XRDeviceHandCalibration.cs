/*
 * Places each controller hand's palm using position and rotation offsets looked up by device
 * manufacturer. GetInputDevice fetches the XR device for one hand, remembers that hand and applies
 * the offset. After that, Update reapplies it every frame for both remembered hands while
 * CustomHand is on; CustomHand comes from the settings and is re-read when they change. When the
 * manufacturer key differs from the last one, the inspector fields SIDE to ROLL are reset from the
 * tables and OnManufacturerChange fires. The right hand gets the left-hand values mirrored.
 */
using MellaRix.Configuration;
using MellaRix.VRInput.HandData;
using UnityEngine;
using UnityEngine.XR;

namespace MellaRix.XRMode
{
  public class XRDeviceHandCalibration : Singleton<XRDeviceHandCalibration>
  {
    public System.Action<Vector3, Vector3> OnManufacturerChange = (x, y) => { };
    /// <summary>
    /// Both hands share this field: it holds whichever device GetInputDevice fetched last, and
    /// OffsetHandForCurrentDevice reads its manufacturer for either hand.
    /// </summary>
    public InputDevice _inputdevice;
    public string _manufacturer = "";
    public bool CustomHand;

    [Header("Position (SIDE,UP,FORE)")]
    public float SIDE;
    public float UP;
    public float FORE;
    [Header("Rotation (NICK,GIER,ROLL)")]
    public float NICK;
    public float GIER;
    public float ROLL;

    public ControllerHand ControllerHandLeft;
    public ControllerHand ControllerHandRight;

    public string Manufacturer { get => _manufacturer; protected set { } }
    public InputDevice InputDevice { get => _inputdevice; }

    public Vector3 CustomPosition { get; private set; }
    public Vector3 CustomRotation { get; private set; }

    private void Start()
    {
      CustomHand = ConfigManager.Instance.General.Interactions.CustomDevicesHand;
      ConfigManager.OnSettingsChanged += SettingsChanged;
    }

    private void SettingsChanged()
    {
      if (ConfigManager.Instance.General.Interactions.CustomDevicesHand != CustomHand)
      {
        CustomHand = ConfigManager.Instance.General.Interactions.CustomDevicesHand;
      }
    }

    private void Update()
    {
      if (CustomHand)
      {
        if (ControllerHandLeft != null)
          OffsetHandForCurrentDevice(ControllerHandLeft, Chirality.Left);
        if (ControllerHandRight != null)
          OffsetHandForCurrentDevice(ControllerHandRight, Chirality.Right);
      }
    }

    public bool GetInputDevice(ControllerHand controllerHand, Chirality chirality)
    {
      _inputdevice = InputDevices.GetDeviceAtXRNode(chirality == Chirality.Left ? XRNode.LeftHand : XRNode.RightHand);

      // A default InputDevice means no device sits at that node, so the hand is neither stored nor
      // offset.
      if (_inputdevice == new InputDevice())
      {
        return false;
      }

      OffsetHandForCurrentDevice(controllerHand, chirality);
      return true;
    }

    private void OffsetHandForCurrentDevice(ControllerHand controllerHand, Chirality chirality)
    {
      if (chirality == Chirality.Left)
        ControllerHandLeft = controllerHand;
      else
        ControllerHandRight = controllerHand;

      string manufacturer = _inputdevice.manufacturer;
      Vector3 palmDefault = new(0, 0, 0);
      Vector3 palmDefaultLeft = new(0, 0, 90);

      // On PC VR the key is the name of the PCType enum value instead of the reported
      // manufacturer, so that name must match a case label to get nonzero offsets.
      if (UserPermissions.IsPCVR)
        manufacturer = Singleton<VRDevicesManager>.Instance.PCType.ToString();

      // The editable fields are overwritten with table values only when the key changes, so values
      // tuned in the inspector survive later frames with the same device.
      if (manufacturer != _manufacturer)
      {
        CustomPosition = GetPosition(manufacturer);
        CustomRotation = GetRotation(manufacturer);

        SIDE = CustomPosition.x;
        UP = CustomPosition.y;
        FORE = CustomPosition.z;

        NICK = CustomRotation.x;
        GIER = CustomRotation.y;
        ROLL = CustomRotation.z;

        OnManufacturerChange.Invoke(CustomPosition, CustomRotation);
        _manufacturer = manufacturer;
      }

      // With CustomHand on, the inspector fields drive the palm and can be tuned live; otherwise
      // the table values are applied on every call.
      if (CustomHand)
      {
        CustomPosition = new Vector3(SIDE, UP, FORE);
        CustomRotation = new Vector3(NICK, GIER, ROLL);
      }
      else
      {
        CustomPosition = GetPosition(manufacturer);
        CustomRotation = GetRotation(manufacturer);
      }

      // Worked example for Meta on the left hand with CustomHand off: the position is (-0.02,
      // -0.005, 0), and the Euler angles are (70, 5, 10) plus (0, 0, 90), giving (70, 5, 100).
      palmDefault += CustomPosition;
      palmDefaultLeft += CustomRotation;

      if (chirality == Chirality.Left)
      {
        controllerHand.Palm.localPosition = palmDefault;
        controllerHand.Palm.localEulerAngles = palmDefaultLeft;
      }
      else
      {
        // The hand is mirrored across X by negating the X position and the Y and Z angles, so Meta
        // gives (0.02, -0.005, 0) and (70, -5, -100); the root's X scale of -1 flips the mesh
        // itself.
        controllerHand.Palm.localPosition = Vector3.Scale(palmDefault, new Vector3(-1f, 1f, 1f));
        controllerHand.Palm.localEulerAngles = Vector3.Scale(palmDefaultLeft, new Vector3(1f, -1f, -1f));
        controllerHand.Root.localScale = new Vector3(-1f, 1f, 1f);
      }
    }

    /// <summary>
    /// Keys are compared exactly and case-sensitively, so Pico and PICO give different offsets; an
    /// unknown key yields zero.
    /// </summary>
    public Vector3 GetPosition(string manufacturer)
    {
      switch (manufacturer)
      {
        case "Meta": return new Vector3(-0.02f, -0.005f, 0); //Side,Up,Fore
        case "PicoVR": return new Vector3(-0.02f, -0.01f, -0.02f); //Side,Up,Fore
        case "Pico": return new Vector3(-0.02f, -0.01f, -0.02f); //Side,Up,Fore
        case "PicoUltra": return new Vector3(-0.045f, -0.02f, -0.09f); //Side,Up,Fore
        case "Vive": return new Vector3(-0.02f, -0.035f, 0); //Side,Up,Fore
        case "ViveVR": return new Vector3(-0.02f, -0.03f, -0.09f); //Side,Up,Fore
        case "ViveHandVR": return new Vector3(-0.05f, -0.07f, 0.09f); //Side,Up,Fore
        case "HTCVR": return new Vector3(0f, -0.03f, -0.14f); //Side,Up,Fore
        case "WindowsMRVR": return new Vector3(0f, 0f, -0.02f); //Side,Up,Fore
        case "Oculus": return new Vector3(-0.02f, -0.035f, 0); //Side,Up,Fore
        case "PICO": return new Vector3(-0.02f, -0.025f, -0.04f); //Side,Up,Fore
        case "NA": return new Vector3(-0.02f, -0.025f, -0.07f); //Side,Up,Fore
        case "htc_rr": return new Vector3(-0.02f, -0.03f, -0.09f); //Side,Up,Fore
        case "HTC": return new Vector3(0f, -0.03f, -0.14f); //Side,Up,Fore
        case "WindowsMR: 0x045E": return new Vector3(0f, 0f, -0.02f); //Side,Up,Fore
        case "": return new Vector3(0f, 0f, -0.02f); //Side,Up,Fore
        default: return new Vector3(0f, 0f, 0f); //Side,Up,Fore
      }
    }
    /// <summary>
    /// This table has fewer keys than GetPosition: the HTC and Windows MR keys fall to the default
    /// and keep zero rotation while still getting a position offset. A roll of 364 acts as 4
    /// degrees.
    /// </summary>
    public Vector3 GetRotation(string manufacturer)
    {
      switch (manufacturer)
      {
        case "Meta": return new Vector3(70, 5, 10); //Nick,Gier,Roll
        case "PicoVR": return new Vector3(25, -10, 0); //Nick,Gier,Roll
        case "PicoUltra": return new Vector3(40, -5, 0); //Nick,Gier,Roll
        case "Pico": return new Vector3(25, -10, 0); //Nick,Gier,Roll
        case "Vive": return new Vector3(70, -7, 10); //Nick,Gier,Roll
        case "ViveVR": return new Vector3(40, -10, 0); //Nick,Gier,Roll
        case "ViveHandVR": return new Vector3(16, -3, 364); //Nick,Gier,Roll
        case "Oculus": return new Vector3(70, -7, 10); //Nick,Gier,Roll
        case "PICO": return new Vector3(25, -10, 0); //Nick,Gier,Roll
        case "NA": return new Vector3(40, -10, 0); //Nick,Gier,Roll
        case "htc_rr": return new Vector3(40, -10, 0); //Nick,Gier,Roll
        default: return new Vector3(0, 0, 0); //Nick,Gier,Roll
      }
    }
  }
}
