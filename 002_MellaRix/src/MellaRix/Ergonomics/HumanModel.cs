/*
 * Holds one person's body measurements as a Unity ScriptableObject, offers six built-in percentile
 * profiles, and derives new profiles for a requested eye height. Each measurement is a private
 * serialized float with a public getter and a protected setter, so values come from the long
 * constructor, the static builders, subclasses or Unity serialization. The six profiles are built
 * lazily on first read and cached in static fields. HumanModelUtility takes an eye height and
 * finds the presets with the nearest lower and nearest higher EyeHeight. It interpolates between
 * the two, or, when only one exists, scales that one uniformly; HumanModelContainer just lets a
 * scene object hold a model reference.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace MellaRix.Ergonomics
{
  /// <summary>
  /// The Model uses know Anthropometric values of a Human Individual.
  /// The Lengths and HumanModels are usually all in Meters.
  /// 
  /// It can be be constructed from scratch.
  /// This makes it possible to read Value from other sources such as GLTF,
  /// </summary>
  [Serializable] public class HumanModel : ScriptableObject
  {
    // For better (skeletal) illustrations, see:
    // http://www.images.humankinetics.com/production/art/books/books/adaa/abduction_hip5h.html

    #region Personal

    [SerializeField]
    private string _name;
    /// <summary>
    /// Name is this class's own serialized string and is separate from the Unity object name
    /// exposed by the lowercase name property; the preset builders fill only this one.
    /// </summary>
    public string Name { get => _name; protected set => _name = value; }

    /// <summary>
    /// Weight is not a length: the presets store values from 52 to 100, yet both
    /// InterpolateHumanModel and ExtrapolateHumanModel change it in step with the lengths.
    /// </summary>
    [SerializeField]
    private float _weight;
    public float Weight { get => _weight; protected set => _weight = value; }

    #endregion

    #region Standing HumanModels
    
    /// <summary>
    /// Standing height; across the presets it runs from 1.535 to 1.855, and ExtrapolateHumanModel
    /// scales it by the same factor as EyeHeight.
    /// </summary>
    [SerializeField]
    private float _height;
    public float Height { get => _height; protected set => _height = value; }

    /// <summary>
    /// EyeHeight is the only value HumanModelUtility compares when choosing presets, so it decides
    /// which profiles every derived model is built from.
    /// </summary>
    [SerializeField]
    private float _eyeHeight;
    public float EyeHeight { get => _eyeHeight; protected set => _eyeHeight = value; }

    /// <summary>
    /// In every preset ShoulderHeight lies between EyeHeight and ElbowHeight, for example 1.26
    /// between 1.43 and 0.96 for female-5.
    /// </summary>
    [SerializeField]
    private float _shoulderHeight;
    // At the top of the muscle
    public float ShoulderHeight { get => _shoulderHeight; protected set => _shoulderHeight = value; }

    [SerializeField]
    private float _elbowHeight;
    public float ElbowHeight { get => _elbowHeight; protected set => _elbowHeight = value; }

    [SerializeField]
    private float _stepHeight;
    // at the Tibiale
    public float StepHeight { get => _stepHeight; protected set => _stepHeight = value; }

    [SerializeField]
    private float _shinHeight;
    public float ShinHeight { get => _shinHeight; protected set => _shinHeight = value; }

    [SerializeField]
    private float _thoraxDepth;
    public float ThoraxDepth { get => _thoraxDepth; protected set => _thoraxDepth = value; }

    [SerializeField]
    private float _bodyDepth;
    public float BodyDepth { get => _bodyDepth; protected set => _bodyDepth = value; }

    /// <summary>
    /// In each preset the bideltoid width exceeds the biacromial width, e.g. 0.395 against 0.345
    /// for female-5; blending two presets at one weight, or scaling one by a positive factor, keeps
    /// that order.
    /// </summary>
    [SerializeField]
    private float _shoulderWidthBideltoid;
    public float ShoulderWidthBideltoid { get => _shoulderWidthBideltoid; protected set => _shoulderWidthBideltoid = value; }

    [SerializeField]
    private float _shoulderWidthBiacromial;
    public float ShoulderWidthBiacromial { get => _shoulderWidthBiacromial; protected set => _shoulderWidthBiacromial = value; }

    [SerializeField]
    private float _hipWidth;
    public float HipWidth { get => _hipWidth; protected set => _hipWidth = value; }

    /// <summary>
    /// Circumferences are treated like lengths when extrapolating, so a scale of 1.1 turns a 0.38
    /// neck into 0.418.
    /// </summary>
    [SerializeField]
    private float _neckCircumference;
    public float NeckCircumference { get => _neckCircumference; protected set => _neckCircumference = value; }

    [SerializeField]
    private float _chestCircumference;
    public float ChestCircumference { get => _chestCircumference; protected set => _chestCircumference = value; }

    [SerializeField]
    private float _waistCircumference;
    public float WaistCircumference { get => _waistCircumference; protected set => _waistCircumference = value; }

    [SerializeField]
    private float _upperLegCircumference;
    public float UpperLegCircumference { get => _upperLegCircumference; protected set => _upperLegCircumference = value; }

    [SerializeField]
    private float _lowerLegCircumference;
    public float LowerLegCircumference { get => _lowerLegCircumference; protected set => _lowerLegCircumference = value; }

    #endregion

    #region ReachInfo

    /// <summary>
    /// In every preset HandHeight is lower than StepHeight, for example 0.67 against 0.71 for
    /// female-5.
    /// </summary>
    [SerializeField]
    private float _handHeight;
    public float HandHeight { get => _handHeight; protected set => _handHeight = value; }

    /// <summary>
    /// UpRange exceeds Height in every preset, for example 1.84 against 1.535 for female-5.
    /// </summary>
    [SerializeField]
    private float _upRange;
    /// <summary>
    /// Max reach up with the right hand.
    /// </summary>
    public float UpRange { get => _upRange; protected set => _upRange = value; }

    /// <summary>
    /// In each preset FrontRange is shorter than UpperArmLength plus ForeArmLength, e.g. 0.625
    /// against 0.29 + 0.40 = 0.69 for female-5.
    /// </summary>
    [SerializeField]
    private float _frontRange;
    /// <summary>
    /// Max reach front with the right hand.
    /// </summary>
    public float FrontRange { get => _frontRange; protected set => _frontRange = value; }

    #endregion

    #region Sitting Dimensions

    /// <summary>
    /// The sitting values are far smaller than the standing ones in the presets, e.g. SittingHeight
    /// 0.81 against Height 1.535 for female-5, so the two groups are not interchangeable in
    /// calculations.
    /// </summary>
    [SerializeField]
    private float _sittingHeight;
    public float SittingHeight { get => _sittingHeight; protected set => _sittingHeight = value; }

    [SerializeField]
    private float _sittingEyeHeight;
    public float SittingEyeHeight { get => _sittingEyeHeight; protected set => _sittingEyeHeight = value; }

    /// <summary>
    /// As with every field here, Unity stores the value under the field name, so renaming
    /// _sittinShoulderHeight drops values already saved in assets unless the old name is mapped
    /// with FormerlySerializedAs.
    /// </summary>
    [SerializeField]
    private float _sittinShoulderHeight;
    public float SittinShoulderHeight { get => _sittinShoulderHeight; protected set => _sittinShoulderHeight = value; }

    [SerializeField]
    private float _sittingElbowHeight;
    public float SittingElbowHeight { get => _sittingElbowHeight; protected set => _sittingElbowHeight = value; }

    [SerializeField]
    private float _kneeHeight;
    public float KneeHeight { get => _kneeHeight; protected set => _kneeHeight = value; }

    [SerializeField]
    private float _lowerLegLength;
    public float LowerLegLength { get => _lowerLegLength; protected set => _lowerLegLength = value; }

    [SerializeField]
    private float _elbowGripDistance;
    public float ElbowGripDistance { get => _elbowGripDistance; protected set => _elbowGripDistance = value; }

    [SerializeField]
    private float _sittingDepth;
    public float SittingDepth { get => _sittingDepth; protected set => _sittingDepth = value; }

    [SerializeField]
    private float _buttocksKneeLength;
    public float ButtocksKneeLength { get => _buttocksKneeLength; protected set => _buttocksKneeLength = value; }

    [SerializeField]
    private float _buttocksLegLength;
    public float ButtocksLegLength { get => _buttocksLegLength; protected set => _buttocksLegLength = value; }

    [SerializeField]
    private float _thighHeight;
    public float ThighHeight { get => _thighHeight; protected set => _thighHeight = value; }

    [SerializeField]
    private float _elbowToElbowWidth;
    public float ElbowToElbowWidth { get => _elbowToElbowWidth; protected set => _elbowToElbowWidth = value; }

    [SerializeField]
    private float _sittingHipWidth;
    public float SittingHipWidth { get => _sittingHipWidth; protected set => _sittingHipWidth = value; }

    #endregion

    #region Arms

    [SerializeField]
    private float _upperArmLength;
    public float UpperArmLength { get => _upperArmLength; protected set => _upperArmLength = value; }

    [SerializeField]
    private float _foreArmLength;
    public float ForeArmLength { get => _foreArmLength; protected set => _foreArmLength = value; }

    /// <summary>
    /// BellyDepth sits in the Arms region but is handled exactly like every other measurement by
    /// the constructor, the builders and both derivation methods.
    /// </summary>
    [SerializeField]
    private float _bellyDepth;
    public float BellyDepth { get => _bellyDepth; protected set => _bellyDepth = value; }

    [SerializeField]
    private float _palmLength;
    public float PalmLength { get => _palmLength; protected set => _palmLength = value; }

    #endregion

    #region Hands

    [SerializeField]
    private float _handLength;
    public float HandLength { get => _handLength; protected set => _handLength = value; }

    #endregion

    #region Head

    [SerializeField]
    private float _headLength;
    public float HeadLength { get => _headLength; protected set => _headLength = value; }

    [SerializeField]
    private float _headHeight;
    public float HeadHeight { get => _headHeight; protected set => _headHeight = value; }

    [SerializeField]
    private float _headWidth;
    public float HeadWidth { get => _headWidth; protected set => _headWidth = value; }

    [SerializeField]
    private float _interpupillaryDistance;
    public float InterpupillaryDistance { get => _interpupillaryDistance; protected set => _interpupillaryDistance = value; }

    [SerializeField]
    private float _faceHeight;
    public float FaceHeight { get => _faceHeight; protected set => _faceHeight = value; }

    /// <summary>
    /// Computed on each read and not backed by a field, so Unity does not serialize it and it
    /// follows any later change to Height or EyeHeight; for female-50 it is 1.625 - 1.515 = 0.11.
    /// </summary>
    public float HeadEyeDistance { get => Height - EyeHeight; }

    #endregion

    /// <summary>
    /// Copies each argument into the matching property in region order without any checks, so zero,
    /// negative or NaN values are stored as given. The builders and both derivation methods create
    /// instances with ScriptableObject.CreateInstance and set properties instead of calling this
    /// constructor.
    /// </summary>
    public HumanModel(
      string name, float weight,
      float height, float eyeHeight, float shoulderHeight, float elbowHeight, float stepHeight, float shinHeight, float thoraxDepth, float bodyDepth, float shoulderWidthBideltoid, float shoulderWidthBiacromial, float hipWidth,
      float neckCircumference, float chestCircumference, float waistCircumference, float upperLegCircumference, float lowerLegCircumference,
      float handHeight, float upRange, float frontRange,
      float sittingHeight, float sittingEyeHeight, float sittinShoulderHeight, float sittingElbowHeight, float kneeHeight, float lowerLegLength, float elbowGripDistance, float sittingDepth, float buttocksKneeLength, float buttocksLegLength, float thighHeight, float elbowToElbowWidth, float sittingHipWidth,
      float upperArmLength,float foreArmLength, float bellyDepth, float palmLength,
      float handLength, 
      float headLength, float headHeight, float headWidth, float interpupillaryDistance, float faceHeight)
    {
      //Personal
      Name = name;
      Weight = weight;

      // Standing
      Height = height;
      EyeHeight = eyeHeight;
      ShoulderHeight = shoulderHeight;
      ElbowHeight = elbowHeight;
      StepHeight = stepHeight;
      ShinHeight = shinHeight;
      ThoraxDepth = thoraxDepth;
      BodyDepth = bodyDepth;
      ShoulderWidthBideltoid = shoulderWidthBideltoid;
      ShoulderWidthBiacromial = shoulderWidthBiacromial;
      HipWidth = hipWidth;

      NeckCircumference = neckCircumference;
      ChestCircumference = chestCircumference;
      WaistCircumference = waistCircumference;
      UpperLegCircumference = upperLegCircumference;
      LowerLegCircumference = lowerLegCircumference;

      // Reach Info
      HandHeight = handHeight;
      UpRange = upRange;
      FrontRange = frontRange;

      // Sitting HumanModels
      SittingHeight = sittingHeight;
      SittingEyeHeight = sittingEyeHeight;
      SittinShoulderHeight = sittinShoulderHeight;
      SittingElbowHeight = sittingElbowHeight;
      KneeHeight = kneeHeight;
      LowerLegLength = lowerLegLength;
      ElbowGripDistance = elbowGripDistance;
      SittingDepth = sittingDepth;
      ButtocksKneeLength = buttocksKneeLength;
      ButtocksLegLength = buttocksLegLength;
      ThighHeight = thighHeight;
      ElbowToElbowWidth = elbowToElbowWidth;
      SittingHipWidth = sittingHipWidth;

      // Arms
      UpperArmLength = upperArmLength;
      ForeArmLength = foreArmLength;
      BellyDepth = bellyDepth;
      PalmLength = palmLength;

      // Hands
      HandLength = handLength;

      // Head
      HeadLength = headLength;
      HeadHeight = headHeight;
      HeadWidth = headWidth;
      InterpupillaryDistance = interpupillaryDistance;
      FaceHeight = faceHeight;
    }

    /// <summary>
    /// Leaves every field at its default: 0 for each measurement and null for Name.
    /// </summary>
    public HumanModel()
    {
    }

    #region Known Data Sets

    /// <summary>
    /// Static cache for the female-5 preset; it stays null until FIVE_PERCENTILE_FEMALE is first
    /// read.
    /// </summary>
    private static HumanModel _fivePercentileFemale;
    public static HumanModel FIVE_PERCENTILE_FEMALE
    {
      get
      {
        // Unity's overloaded equality makes a destroyed ScriptableObject compare equal to null, so
        // this check rebuilds the preset after destruction as well as on first access.
        if (_fivePercentileFemale == null)
          CreateFivePercentileFemale();

        return _fivePercentileFemale;
      }
    }

    /// <summary>
    /// Creates the instance and then sets each property directly, which compiles because the
    /// protected setters are reachable from inside the class. Each call replaces the cached
    /// instance, so references taken before a rebuild keep pointing at the old object.
    /// </summary>
    private static void CreateFivePercentileFemale()
    {
      _fivePercentileFemale = ScriptableObject.CreateInstance<HumanModel>();

      _fivePercentileFemale.Name = "female-5";
      _fivePercentileFemale.Weight = 52;

      // Standing
      _fivePercentileFemale.Height = 1.535f;
      // 1.43 is the lowest EyeHeight of the six presets, so requests below it are scaled from this
      // preset. A request of exactly 1.43 finds no smaller preset either, but its nearest taller
      // one is female-50, so it is scaled from female-50 by 1.43 / 1.515 instead.
      _fivePercentileFemale.EyeHeight = 1.43f;
      _fivePercentileFemale.ShoulderHeight = 1.26f;
      _fivePercentileFemale.ElbowHeight = 0.96f;
      _fivePercentileFemale.StepHeight = 0.71f;
      _fivePercentileFemale.ShinHeight = 0.40f;
      _fivePercentileFemale.ThoraxDepth = 0.165f;
      _fivePercentileFemale.BodyDepth = 0.245f;
      _fivePercentileFemale.ShoulderWidthBideltoid = 0.395f;
      _fivePercentileFemale.ShoulderWidthBiacromial = 0.345f;
      _fivePercentileFemale.HipWidth = 0.34f;

      _fivePercentileFemale.NeckCircumference = 0.305f;
      _fivePercentileFemale.ChestCircumference = 0.85f;
      _fivePercentileFemale.WaistCircumference = 0.665f;
      _fivePercentileFemale.UpperLegCircumference = 0.485f;
      _fivePercentileFemale.LowerLegCircumference = 0.325f;

      // Reach Info
      _fivePercentileFemale.HandHeight = 0.67f;
      _fivePercentileFemale.UpRange = 1.84f;
      _fivePercentileFemale.FrontRange = 0.625f;

      // Sitting HumanModels
      _fivePercentileFemale.SittingHeight = 0.81f;
      _fivePercentileFemale.SittingEyeHeight = 0.705f;
      _fivePercentileFemale.SittinShoulderHeight = 0.54f;
      _fivePercentileFemale.SittingElbowHeight = 0.185f;
      _fivePercentileFemale.KneeHeight = 0.46f;
      _fivePercentileFemale.LowerLegLength = 0.375f;
      _fivePercentileFemale.ElbowGripDistance = 0.295f;
      _fivePercentileFemale.SittingDepth = 0.435f;
      _fivePercentileFemale.ButtocksKneeLength = 0.545f;
      _fivePercentileFemale.ButtocksLegLength = 0.925f;
      _fivePercentileFemale.ThighHeight = 0.125f;
      _fivePercentileFemale.ElbowToElbowWidth = 0.395f;
      _fivePercentileFemale.SittingHipWidth = 0.36f;

      // Arms
      _fivePercentileFemale.UpperArmLength = 0.29f;
      _fivePercentileFemale.ForeArmLength = 0.40f;
      _fivePercentileFemale.BellyDepth = 0.205f;
      _fivePercentileFemale.PalmLength = 0.092f;

      // Hands
      _fivePercentileFemale.HandLength = 0.162f;

      // Head
      _fivePercentileFemale.HeadLength = 0.17f;
      _fivePercentileFemale.HeadHeight = 0.19f;
      _fivePercentileFemale.HeadWidth = 0.14f;
      _fivePercentileFemale.InterpupillaryDistance = 0.055f;
      _fivePercentileFemale.FaceHeight = 0.095f;
    }

    /// <summary>
    /// Static cache for the female-50 preset, filled on first read of FIFTY_PERCENTILE_FEMALE and
    /// again after the instance is destroyed.
    /// </summary>
    private static HumanModel _fiftyPercentileFemale;
    public static HumanModel FIFTY_PERCENTILE_FEMALE
    {
      get
      {
        if (_fiftyPercentileFemale == null)
          CreateFiftyPercentileFemale();

        return _fiftyPercentileFemale;
      }
    }

    /// <summary>
    /// Like the other builders, it assigns through the protected setters; a newly added measurement
    /// has to be set here, in the other five builders, the constructor and both derivation methods,
    /// or it stays 0 in this preset.
    /// </summary>
    private static void CreateFiftyPercentileFemale()
    {
      _fiftyPercentileFemale = ScriptableObject.CreateInstance<HumanModel>();

      _fiftyPercentileFemale.Name = "female-50";
      _fiftyPercentileFemale.Weight = 66;

      // Standing
      _fiftyPercentileFemale.Height = 1.625f;
      // At 1.515 this is the second-lowest EyeHeight: requests between 1.43 and 1.515 blend
      // female-5 toward it, and requests between 1.515 and 1.53 blend it toward male-5.
      _fiftyPercentileFemale.EyeHeight = 1.515f;
      _fiftyPercentileFemale.ShoulderHeight = 1.345f;
      _fiftyPercentileFemale.ElbowHeight = 1.02f;
      _fiftyPercentileFemale.StepHeight = 0.775f;
      _fiftyPercentileFemale.ShinHeight = 0.425f;
      _fiftyPercentileFemale.ThoraxDepth = 0.190f;
      _fiftyPercentileFemale.BodyDepth = 0.290f;
      _fiftyPercentileFemale.ShoulderWidthBideltoid = 0.435f;
      _fiftyPercentileFemale.ShoulderWidthBiacromial = 0.370f;
      _fiftyPercentileFemale.HipWidth = 0.365f;

      _fiftyPercentileFemale.NeckCircumference = 0.345f;
      _fiftyPercentileFemale.ChestCircumference = 0.99f;
      _fiftyPercentileFemale.WaistCircumference = 0.790f;
      _fiftyPercentileFemale.UpperLegCircumference = 0.565f;
      _fiftyPercentileFemale.LowerLegCircumference = 0.360f;

      // Reach Info
      _fiftyPercentileFemale.HandHeight = 0.715f;
      _fiftyPercentileFemale.UpRange = 1.945f;
      _fiftyPercentileFemale.FrontRange = 0.69f;

      // Sitting HumanModels
      _fiftyPercentileFemale.SittingHeight = 0.860f;
      _fiftyPercentileFemale.SittingEyeHeight = 0.755f;
      _fiftyPercentileFemale.SittinShoulderHeight = 0.590f;
      _fiftyPercentileFemale.SittingElbowHeight = 0.230f;
      _fiftyPercentileFemale.KneeHeight = 0.500f;
      _fiftyPercentileFemale.LowerLegLength = 0.415f;
      _fiftyPercentileFemale.ElbowGripDistance = 0.315f;
      _fiftyPercentileFemale.SittingDepth = 0.485f;
      _fiftyPercentileFemale.ButtocksKneeLength = 0.590f;
      _fiftyPercentileFemale.ButtocksLegLength = 0.990f;
      _fiftyPercentileFemale.ThighHeight = 0.145f;
      _fiftyPercentileFemale.ElbowToElbowWidth = 0.485f;
      _fiftyPercentileFemale.SittingHipWidth = 0.39f;

      // Arms
      _fiftyPercentileFemale.UpperArmLength = 0.32f;
      _fiftyPercentileFemale.ForeArmLength = 0.43f;
      _fiftyPercentileFemale.BellyDepth = 0.25f;
      _fiftyPercentileFemale.PalmLength = 0.100f;

      // Hands
      _fiftyPercentileFemale.HandLength = 0.177f;

      // Head
      _fiftyPercentileFemale.HeadLength = 0.185f;
      _fiftyPercentileFemale.HeadHeight = 0.210f;
      _fiftyPercentileFemale.HeadWidth = 0.15f;
      _fiftyPercentileFemale.InterpupillaryDistance = 0.060f;
      _fiftyPercentileFemale.FaceHeight = 0.11f;
    }

    /// <summary>
    /// Static cache for the female-95 preset, read by HumanModelUtility on every scan.
    /// </summary>
    private static HumanModel _ninetyfivePercentileFemale;
    public static HumanModel NINETYFIVE_PERCENTILE_FEMALE
    {
      get
      {
        if (_ninetyfivePercentileFemale == null)
          CreateNinetyfivePercentileFemale();
        return _ninetyfivePercentileFemale;
      }
    }

    private static void CreateNinetyfivePercentileFemale()
    {
      _ninetyfivePercentileFemale = ScriptableObject.CreateInstance<HumanModel>();

      _ninetyfivePercentileFemale.Name = "female-95";
      // Weight 87 is above male-50's 79 although this preset's EyeHeight is lower, so derived
      // weights do not rise steadily with eye height: a 0.6 blend toward male-50 gives 87 + 0.6 *
      // (79 - 87) = 82.2.
      _ninetyfivePercentileFemale.Weight = 87f;

      // Standing
      _ninetyfivePercentileFemale.Height = 1.72f;
      // EyeHeight 1.605 places this preset between male-5 at 1.53 and male-50 at 1.63, so a
      // request of 1.62 mixes it with male-50 at weight (1.62 - 1.605) / (1.63 - 1.605) = 0.6.
      _ninetyfivePercentileFemale.EyeHeight = 1.605f;
      _ninetyfivePercentileFemale.ShoulderHeight = 1.425f;
      _ninetyfivePercentileFemale.ElbowHeight = 1.08f;
      _ninetyfivePercentileFemale.StepHeight = 0.83f;
      _ninetyfivePercentileFemale.ShinHeight = 0.45f;
      _ninetyfivePercentileFemale.ThoraxDepth = 0.235f;
      _ninetyfivePercentileFemale.BodyDepth = 0.345f;
      _ninetyfivePercentileFemale.ShoulderWidthBideltoid = 0.485f;
      _ninetyfivePercentileFemale.ShoulderWidthBiacromial = 0.400f;
      _ninetyfivePercentileFemale.HipWidth = 0.4f;

      _ninetyfivePercentileFemale.NeckCircumference = 0.385f;
      _ninetyfivePercentileFemale.ChestCircumference = 1.118f;
      _ninetyfivePercentileFemale.WaistCircumference = 0.990f;
      _ninetyfivePercentileFemale.UpperLegCircumference = 0.67f;
      _ninetyfivePercentileFemale.LowerLegCircumference = 0.415f;

      // Reach Info
      _ninetyfivePercentileFemale.HandHeight = 0.76f;
      _ninetyfivePercentileFemale.UpRange = 2.025f;
      _ninetyfivePercentileFemale.FrontRange = 0.75f;

      // Sitting HumanModels
      _ninetyfivePercentileFemale.SittingHeight = 0.91f;
      _ninetyfivePercentileFemale.SittingEyeHeight = 0.805f;
      _ninetyfivePercentileFemale.SittinShoulderHeight = 0.63f;
      _ninetyfivePercentileFemale.SittingElbowHeight = 0.275f;
      _ninetyfivePercentileFemale.KneeHeight = 0.545f;
      _ninetyfivePercentileFemale.LowerLegLength = 0.45f;
      _ninetyfivePercentileFemale.ElbowGripDistance = 0.35f;
      _ninetyfivePercentileFemale.SittingDepth = 0.53f;
      _ninetyfivePercentileFemale.ButtocksKneeLength = 0.64f;
      _ninetyfivePercentileFemale.ButtocksLegLength = 1.055f;
      _ninetyfivePercentileFemale.ThighHeight = 0.175f;
      _ninetyfivePercentileFemale.ElbowToElbowWidth = 0.555f;
      _ninetyfivePercentileFemale.SittingHipWidth = 0.46f;

      // Arms
      _ninetyfivePercentileFemale.UpperArmLength = 0.35f;
      _ninetyfivePercentileFemale.ForeArmLength = 0.465f;
      _ninetyfivePercentileFemale.BellyDepth = 0.325f;
      _ninetyfivePercentileFemale.PalmLength = 0.108f;

      // Hands
      _ninetyfivePercentileFemale.HandLength = 0.193f;

      // Head
      _ninetyfivePercentileFemale.HeadLength = 0.195f;
      _ninetyfivePercentileFemale.HeadHeight = 0.235f;
      _ninetyfivePercentileFemale.HeadWidth = 0.16f;
      _ninetyfivePercentileFemale.InterpupillaryDistance = 0.065f;
      _ninetyfivePercentileFemale.FaceHeight = 0.125f;
    }

    private static HumanModel _fivePercentileMale;
    /// <summary>
    /// Getter for five percentile in body dimensions, male
    /// </summary>
    public static HumanModel FIVE_PERCENTILE_MALE
    {
      get
      {
        if (_fivePercentileMale == null)
          CreateFivePercentileMale();
        return _fivePercentileMale;
      }
    }

    /// <summary>
    /// Same lazy pattern as the female builders; the preset becomes a neighbour of female-50 and
    /// female-95 during the eye-height scans.
    /// </summary>
    private static void CreateFivePercentileMale()
    {
      _fivePercentileMale = ScriptableObject.CreateInstance<HumanModel>();

      _fivePercentileMale.Name = "male-5";
      _fivePercentileMale.Weight = 63.5f;

      // Standing
      _fivePercentileMale.Height = 1.65f;
      // EyeHeight 1.53 lies above female-50's 1.515 and below female-95's 1.605, so requests near
      // it are blended with female presets on both sides.
      _fivePercentileMale.EyeHeight = 1.53f;
      _fivePercentileMale.ShoulderHeight = 1.345f;
      _fivePercentileMale.ElbowHeight = 1.025f;
      _fivePercentileMale.StepHeight = 0.76f;
      _fivePercentileMale.ShinHeight = 0.43f;
      _fivePercentileMale.ThoraxDepth = 0.195f;
      _fivePercentileMale.BodyDepth = 0.260f;
      _fivePercentileMale.ShoulderWidthBideltoid = 0.440f;
      _fivePercentileMale.ShoulderWidthBiacromial = 0.370f;
      _fivePercentileMale.HipWidth = 0.34f;

      _fivePercentileMale.NeckCircumference = 0.335f;
      _fivePercentileMale.ChestCircumference = 0.87f;
      _fivePercentileMale.WaistCircumference = 0.700f;
      _fivePercentileMale.UpperLegCircumference = 0.49f;
      _fivePercentileMale.LowerLegCircumference = 0.325f;

      // Reach Info
      _fivePercentileMale.HandHeight = 0.73f;
      _fivePercentileMale.UpRange = 1.975f;
      _fivePercentileMale.FrontRange = 0.685f;

      // Sitting HumanModels
      _fivePercentileMale.SittingHeight = 0.855f;
      _fivePercentileMale.SittingEyeHeight = 0.74f;
      _fivePercentileMale.SittinShoulderHeight = 0.57f;
      _fivePercentileMale.SittingElbowHeight = 0.21f;
      _fivePercentileMale.KneeHeight = 0.495f;
      _fivePercentileMale.LowerLegLength = 0.41f;
      _fivePercentileMale.ElbowGripDistance = 0.325f;
      _fivePercentileMale.SittingDepth = 0.45f;
      _fivePercentileMale.ButtocksKneeLength = 0.565f;
      _fivePercentileMale.ButtocksLegLength = 0.965f;
      _fivePercentileMale.ThighHeight = 0.13f;
      _fivePercentileMale.ElbowToElbowWidth = 0.415f;
      _fivePercentileMale.SittingHipWidth = 0.35f;

      // Arms
      _fivePercentileMale.UpperArmLength = 0.33f;
      _fivePercentileMale.ForeArmLength = 0.44f;
      _fivePercentileMale.BellyDepth = 0.2f;
      _fivePercentileMale.PalmLength = 0.104f;

      // Hands
      _fivePercentileMale.HandLength = 0.175f;

      // Head
      _fivePercentileMale.HeadLength = 0.185f;
      _fivePercentileMale.HeadHeight = 0.21f;
      _fivePercentileMale.HeadWidth = 0.145f;
      _fivePercentileMale.InterpupillaryDistance = 0.056f;
      _fivePercentileMale.FaceHeight = 0.105f;
    }

    private static HumanModel _fiftyPercentileMale;
    /// <summary>
    /// Getter for fifty percentile in body dimensions, male
    /// </summary>
    public static HumanModel FIFTY_PERCENTILE_MALE
    {
      get
      {
        if (_fiftyPercentileMale == null)
          CreateFiftyPercentileMale();
        return _fiftyPercentileMale;
      }
    }

    /// <summary>
    /// Builds the male-50 preset, whose EyeHeight sits just above female-95 and below male-95.
    /// </summary>
    private static void CreateFiftyPercentileMale()
    {
      _fiftyPercentileMale = ScriptableObject.CreateInstance<HumanModel>();

      _fiftyPercentileMale.Name = "male-50";
      _fiftyPercentileMale.Weight = 79f;

      // Standing
      _fiftyPercentileMale.Height = 1.75f;
      // With female-95 and a blend weight of 0.6 toward this preset, Height becomes 1.72 + 0.6 *
      // (1.75 - 1.72) = 1.738.
      _fiftyPercentileMale.EyeHeight = 1.63f;
      _fiftyPercentileMale.ShoulderHeight = 1.45f;
      _fiftyPercentileMale.ElbowHeight = 1.1f;
      _fiftyPercentileMale.StepHeight = 0.83f;
      _fiftyPercentileMale.ShinHeight = 0.46f;
      _fiftyPercentileMale.ThoraxDepth = 0.225f;
      _fiftyPercentileMale.BodyDepth = 0.285f;
      _fiftyPercentileMale.ShoulderWidthBideltoid = 0.48f;
      _fiftyPercentileMale.ShoulderWidthBiacromial = 0.405f;
      _fiftyPercentileMale.HipWidth = 0.36f;

      _fiftyPercentileMale.NeckCircumference = 0.38f;
      _fiftyPercentileMale.ChestCircumference = 0.975f;
      _fiftyPercentileMale.WaistCircumference = 0.875f;
      _fiftyPercentileMale.UpperLegCircumference = 0.57f;
      _fiftyPercentileMale.LowerLegCircumference = 0.375f;

      // Reach Info
      _fiftyPercentileMale.HandHeight = 0.765f;
      _fiftyPercentileMale.UpRange = 2.075f;
      _fiftyPercentileMale.FrontRange = 0.74f;

      // Sitting HumanModels
      _fiftyPercentileMale.SittingHeight = 0.91f;
      _fiftyPercentileMale.SittingEyeHeight = 0.795f;
      _fiftyPercentileMale.SittinShoulderHeight = 0.625f;
      _fiftyPercentileMale.SittingElbowHeight = 0.24f;
      _fiftyPercentileMale.KneeHeight = 0.535f;
      _fiftyPercentileMale.LowerLegLength = 0.45f;
      _fiftyPercentileMale.ElbowGripDistance = 0.35f;
      _fiftyPercentileMale.SittingDepth = 0.495f;
      _fiftyPercentileMale.ButtocksKneeLength = 0.61f;
      _fiftyPercentileMale.ButtocksLegLength = 1.045f;
      _fiftyPercentileMale.ThighHeight = 0.15f;
      _fiftyPercentileMale.ElbowToElbowWidth = 0.48f;
      _fiftyPercentileMale.SittingHipWidth = 0.375f;

      // Arms
      _fiftyPercentileMale.UpperArmLength = 0.365f;
      _fiftyPercentileMale.ForeArmLength = 0.475f;
      _fiftyPercentileMale.BellyDepth = 0.28f;
      _fiftyPercentileMale.PalmLength = 0.111f;

      // Hands
      _fiftyPercentileMale.HandLength = 0.189f;

      // Head
      _fiftyPercentileMale.HeadLength = 0.195f;
      _fiftyPercentileMale.HeadHeight = 0.22f;
      _fiftyPercentileMale.HeadWidth = 0.155f;
      _fiftyPercentileMale.InterpupillaryDistance = 0.061f;
      _fiftyPercentileMale.FaceHeight = 0.115f;
    }

    private static HumanModel _ninetyfivePercentileMale;
    /// <summary>
    /// Getter for ninetyfive percentile in body dimensions, male
    /// </summary>
    public static HumanModel NINETYFIVE_PERCENTILE_MALE
    {
      get
      {
        if (_ninetyfivePercentileMale == null)
          CreateNinetyfivePercentileMale();
        return _ninetyfivePercentileMale;
      }
    }

    /// <summary>
    /// Builds the male-95 preset, the top of the EyeHeight range used by the scans.
    /// </summary>
    private static void CreateNinetyfivePercentileMale()
    {
      _ninetyfivePercentileMale = ScriptableObject.CreateInstance<HumanModel>();

      _ninetyfivePercentileMale.Name = "male-95";
      _ninetyfivePercentileMale.Weight = 100f;

      // Standing
      _ninetyfivePercentileMale.Height = 1.855f;
      // 1.735 is the highest EyeHeight, so requests above it are scaled from this preset: 1.9
      // gives scale 1.9 / 1.735 ≈ 1.095 and Height 1.855 * 1.095 ≈ 2.031. Exactly 1.735 has no
      // taller preset and its nearest smaller one is male-50, so it is scaled from male-50 by
      // 1.735 / 1.63 ≈ 1.064, giving Height ≈ 1.863.
      _ninetyfivePercentileMale.EyeHeight = 1.735f;
      _ninetyfivePercentileMale.ShoulderHeight = 1.55f;
      _ninetyfivePercentileMale.ElbowHeight = 1.175f;
      _ninetyfivePercentileMale.StepHeight = 0.905f;
      _ninetyfivePercentileMale.ShinHeight = 0.48f;
      _ninetyfivePercentileMale.ThoraxDepth = 0.270f;
      _ninetyfivePercentileMale.BodyDepth = 0.380f;
      _ninetyfivePercentileMale.ShoulderWidthBideltoid = 0.525f;
      _ninetyfivePercentileMale.ShoulderWidthBiacromial = 0.435f;
      _ninetyfivePercentileMale.HipWidth = 0.385f;

      _ninetyfivePercentileMale.NeckCircumference = 0.410f;
      _ninetyfivePercentileMale.ChestCircumference = 1.11f;
      _ninetyfivePercentileMale.WaistCircumference = 1.010f;
      _ninetyfivePercentileMale.UpperLegCircumference = 0.640f;
      _ninetyfivePercentileMale.LowerLegCircumference = 0.415f;

      // Reach Info
      _ninetyfivePercentileMale.HandHeight = 0.825f;
      _ninetyfivePercentileMale.UpRange = 2.205f;
      _ninetyfivePercentileMale.FrontRange = 0.815f;

      // Sitting HumanModels
      _ninetyfivePercentileMale.SittingHeight = 0.965f;
      _ninetyfivePercentileMale.SittingEyeHeight = 0.855f;
      _ninetyfivePercentileMale.SittinShoulderHeight = 0.67f;
      _ninetyfivePercentileMale.SittingElbowHeight = 0.285f;
      _ninetyfivePercentileMale.KneeHeight = 0.585f;
      _ninetyfivePercentileMale.LowerLegLength = 0.49f;
      _ninetyfivePercentileMale.ElbowGripDistance = 0.39f;
      _ninetyfivePercentileMale.SittingDepth = 0.540f;
      _ninetyfivePercentileMale.ButtocksKneeLength = 0.655f;
      _ninetyfivePercentileMale.ButtocksLegLength = 1.140f;
      _ninetyfivePercentileMale.ThighHeight = 0.180f;
      _ninetyfivePercentileMale.ElbowToElbowWidth = 0.555f;
      _ninetyfivePercentileMale.SittingHipWidth = 0.42f;

      // Arms
      _ninetyfivePercentileMale.UpperArmLength = 0.400f;
      _ninetyfivePercentileMale.ForeArmLength = 0.51f;
      _ninetyfivePercentileMale.BellyDepth = 0.33f;
      _ninetyfivePercentileMale.PalmLength = 0.121f;

      // Hands
      _ninetyfivePercentileMale.HandLength = 0.207f;

      // Head
      _ninetyfivePercentileMale.HeadLength = 0.205f;
      _ninetyfivePercentileMale.HeadHeight = 0.235f;
      _ninetyfivePercentileMale.HeadWidth = 0.165f;
      _ninetyfivePercentileMale.InterpupillaryDistance = 0.069f;
      _ninetyfivePercentileMale.FaceHeight = 0.13f;
    }

    #endregion

    #region Interpolation

    /// <summary>
    /// Constructs a new human model from the linear interpolation of two other models.
    /// </summary>
    /// <param name="model1">
    ///  Model that describes the Human Individual with a low EyeHeight (5th Percentile from Ergonomics Data Set)
    /// </param>
    /// <param name="model2">
    ///  Model that describes the Human Individual with a high EyeHeight (95th Percentile from Ergonomics Data Set)
    /// </param>
    /// <param name="lerpWeight">
    ///  The lerp weight between [0,1] from 5th percentile model to 95th percentile model
    /// </param>
    /// <returns>
    ///  Returns a new created Human Model instance, that is based on the linear interpolation of model1 and model2.
    /// </returns>
    public static HumanModel InterpolateHumanModel(HumanModel model1, HumanModel model2, float lerpWeight)
    {
      // Each call creates a new ScriptableObject that nothing here caches or destroys, so its
      // lifetime is left to the caller.
      HumanModel interpolatedHumanModel = ScriptableObject.CreateInstance<HumanModel>();

      // The label uses the lowercase Unity object name of each input, not the Name property,
      // followed by the weight as formatted by string.Format.
      interpolatedHumanModel.Name = string.Format("Interpolated: ({0}, {1}, {2})",
        model1.name, model2.name, lerpWeight);
      // Mathf.Lerp clamps its weight to [0,1], so weights outside that range return model1's or
      // model2's values instead of extending past them; a weight of 1.5 yields model2's values.
      interpolatedHumanModel.Weight = Mathf.Lerp(model1.Weight, model2.Weight, lerpWeight);

      // Standing
      interpolatedHumanModel.Height = Mathf.Lerp(model1.Height, model2.Height, lerpWeight);
      // With the neighbours chosen by GetEstimatedHumanModel, the result's EyeHeight lands on the
      // requested value: for 1.6 between male-5 (1.53) and female-95 (1.605), weight 0.933 gives
      // 1.53 + 0.933 * 0.075 ≈ 1.6.
      interpolatedHumanModel.EyeHeight = Mathf.Lerp(model1.EyeHeight, model2.EyeHeight, lerpWeight);
      interpolatedHumanModel.ShoulderHeight = Mathf.Lerp(model1.ShoulderHeight, model2.ShoulderHeight, lerpWeight);
      interpolatedHumanModel.ElbowHeight = Mathf.Lerp(model1.ElbowHeight, model2.ElbowHeight, lerpWeight);
      interpolatedHumanModel.StepHeight = Mathf.Lerp(model1.StepHeight, model2.StepHeight, lerpWeight);
      interpolatedHumanModel.ShinHeight = Mathf.Lerp(model1.ShinHeight, model2.ShinHeight, lerpWeight);
      interpolatedHumanModel.ThoraxDepth = Mathf.Lerp(model1.ThoraxDepth, model2.ThoraxDepth, lerpWeight);
      interpolatedHumanModel.BodyDepth = Mathf.Lerp(model1.BodyDepth, model2.BodyDepth, lerpWeight);
      interpolatedHumanModel.ShoulderWidthBideltoid = Mathf.Lerp(model1.ShoulderWidthBideltoid, model2.ShoulderWidthBideltoid, lerpWeight);
      interpolatedHumanModel.ShoulderWidthBiacromial = Mathf.Lerp(model1.ShoulderWidthBiacromial, model2.ShoulderWidthBiacromial, lerpWeight);
      interpolatedHumanModel.HipWidth = Mathf.Lerp(model1.HipWidth, model2.HipWidth, lerpWeight);

      interpolatedHumanModel.NeckCircumference = Mathf.Lerp(model1.NeckCircumference, model2.NeckCircumference, lerpWeight);
      interpolatedHumanModel.ChestCircumference = Mathf.Lerp(model1.ChestCircumference, model2.ChestCircumference, lerpWeight);
      interpolatedHumanModel.WaistCircumference = Mathf.Lerp(model1.WaistCircumference, model2.WaistCircumference, lerpWeight);
      interpolatedHumanModel.UpperLegCircumference = Mathf.Lerp(model1.UpperLegCircumference, model2.UpperLegCircumference, lerpWeight);
      interpolatedHumanModel.LowerLegCircumference = Mathf.Lerp(model1.LowerLegCircumference, model2.LowerLegCircumference, lerpWeight);

      // Reach Info
      interpolatedHumanModel.HandHeight = Mathf.Lerp(model1.HandHeight, model2.HandHeight, lerpWeight);
      interpolatedHumanModel.UpRange = Mathf.Lerp(model1.UpRange, model2.UpRange, lerpWeight);
      interpolatedHumanModel.FrontRange = Mathf.Lerp(model1.FrontRange, model2.FrontRange, lerpWeight);

      // Sitting HumanModels
      interpolatedHumanModel.SittingHeight = Mathf.Lerp(model1.SittingHeight, model2.SittingHeight, lerpWeight);
      interpolatedHumanModel.SittingEyeHeight = Mathf.Lerp(model1.SittingEyeHeight, model2.SittingEyeHeight, lerpWeight);
      interpolatedHumanModel.SittinShoulderHeight = Mathf.Lerp(model1.SittinShoulderHeight, model2.SittinShoulderHeight, lerpWeight);
      interpolatedHumanModel.SittingElbowHeight = Mathf.Lerp(model1.SittingElbowHeight, model2.SittingElbowHeight, lerpWeight);
      interpolatedHumanModel.KneeHeight = Mathf.Lerp(model1.KneeHeight, model2.KneeHeight, lerpWeight);
      interpolatedHumanModel.LowerLegLength = Mathf.Lerp(model1.LowerLegLength, model2.LowerLegLength, lerpWeight);
      interpolatedHumanModel.ElbowGripDistance = Mathf.Lerp(model1.ElbowGripDistance, model2.ElbowGripDistance, lerpWeight);
      interpolatedHumanModel.SittingDepth = Mathf.Lerp(model1.SittingDepth, model2.SittingDepth, lerpWeight);
      interpolatedHumanModel.ButtocksKneeLength = Mathf.Lerp(model1.ButtocksKneeLength, model2.ButtocksKneeLength, lerpWeight);
      interpolatedHumanModel.ButtocksLegLength = Mathf.Lerp(model1.ButtocksLegLength, model2.ButtocksLegLength, lerpWeight);
      interpolatedHumanModel.ThighHeight = Mathf.Lerp(model1.ThighHeight, model2.ThighHeight, lerpWeight);
      interpolatedHumanModel.ElbowToElbowWidth = Mathf.Lerp(model1.ElbowToElbowWidth, model2.ElbowToElbowWidth, lerpWeight);
      interpolatedHumanModel.SittingHipWidth = Mathf.Lerp(model1.SittingHipWidth, model2.SittingHipWidth, lerpWeight);

      // Arms
      interpolatedHumanModel.UpperArmLength = Mathf.Lerp(model1.UpperArmLength, model2.UpperArmLength, lerpWeight);
      interpolatedHumanModel.ForeArmLength = Mathf.Lerp(model1.ForeArmLength, model2.ForeArmLength, lerpWeight);
      interpolatedHumanModel.BellyDepth = Mathf.Lerp(model1.BellyDepth, model2.BellyDepth, lerpWeight);
      interpolatedHumanModel.PalmLength = Mathf.Lerp(model1.PalmLength, model2.PalmLength, lerpWeight);

      // Hands
      interpolatedHumanModel.HandLength = Mathf.Lerp(model1.HandLength, model2.HandLength, lerpWeight);

      // Head
      interpolatedHumanModel.HeadLength = Mathf.Lerp(model1.HeadLength, model2.HeadLength, lerpWeight);
      interpolatedHumanModel.HeadHeight = Mathf.Lerp(model1.HeadHeight, model2.HeadHeight, lerpWeight);
      interpolatedHumanModel.HeadWidth = Mathf.Lerp(model1.HeadWidth, model2.HeadWidth, lerpWeight);
      interpolatedHumanModel.InterpupillaryDistance = Mathf.Lerp(model1.InterpupillaryDistance, model2.InterpupillaryDistance, lerpWeight);
      interpolatedHumanModel.FaceHeight = Mathf.Lerp(model1.FaceHeight, model2.FaceHeight, lerpWeight);

      // Both input models are only read, so cached presets passed in stay unchanged.
      return interpolatedHumanModel;
    }

    /// <summary>
    /// Scales every value of model, Weight and circumferences included, by one ratio, so the
    /// proportions between measurements stay those of the source model.
    /// </summary>
    public static HumanModel ExtrapolateHumanModel(HumanModel model, float targetEyeHeight) {
      HumanModel extrapolatedHumanModel = ScriptableObject.CreateInstance<HumanModel>();
      // For female-5 and a target of 1.3 the scale is 1.3 / 1.43 ≈ 0.909, giving Height 1.535 *
      // 0.909 ≈ 1.395 and Weight 52 * 0.909 ≈ 47.3. If model.EyeHeight is 0 the float division
      // yields infinity or NaN, and that factor reaches every field.
      float scale = targetEyeHeight / model.EyeHeight;

      // As in InterpolateHumanModel, the label reads the lowercase Unity object name of the
      // source.
      extrapolatedHumanModel.Name = string.Format("Extrapolated: ({0}, {1})",
        model.name, targetEyeHeight);
      extrapolatedHumanModel.Weight = model.Weight * scale;

      // Standing
      extrapolatedHumanModel.Height = model.Height * scale;
      // This equals targetEyeHeight up to float rounding, since it is EyeHeight multiplied by
      // targetEyeHeight / EyeHeight.
      extrapolatedHumanModel.EyeHeight = model.EyeHeight * scale;
      extrapolatedHumanModel.ShoulderHeight = model.ShoulderHeight * scale;
      extrapolatedHumanModel.ElbowHeight = model.ElbowHeight * scale;
      extrapolatedHumanModel.StepHeight = model.StepHeight * scale;
      extrapolatedHumanModel.ShinHeight = model.ShinHeight * scale;
      extrapolatedHumanModel.ThoraxDepth = model.ThoraxDepth * scale;
      extrapolatedHumanModel.BodyDepth = model.BodyDepth * scale;
      extrapolatedHumanModel.ShoulderWidthBideltoid = model.ShoulderWidthBideltoid * scale;
      extrapolatedHumanModel.ShoulderWidthBiacromial = model.ShoulderWidthBiacromial * scale;
      extrapolatedHumanModel.HipWidth = model.HipWidth * scale;

      extrapolatedHumanModel.NeckCircumference = model.NeckCircumference * scale;
      extrapolatedHumanModel.ChestCircumference = model.ChestCircumference * scale;
      extrapolatedHumanModel.WaistCircumference = model.WaistCircumference * scale;
      extrapolatedHumanModel.UpperLegCircumference = model.UpperLegCircumference * scale;
      extrapolatedHumanModel.LowerLegCircumference = model.LowerLegCircumference * scale;

      // Reach Info
      extrapolatedHumanModel.HandHeight = model.HandHeight * scale;
      extrapolatedHumanModel.UpRange = model.UpRange * scale;
      extrapolatedHumanModel.FrontRange = model.FrontRange * scale;

      // Sitting HumanModels
      extrapolatedHumanModel.SittingHeight = model.SittingHeight * scale;
      extrapolatedHumanModel.SittingEyeHeight = model.SittingEyeHeight * scale;
      extrapolatedHumanModel.SittinShoulderHeight = model.SittinShoulderHeight * scale;
      extrapolatedHumanModel.SittingElbowHeight = model.SittingElbowHeight * scale;
      extrapolatedHumanModel.KneeHeight = model.KneeHeight * scale;
      extrapolatedHumanModel.LowerLegLength = model.LowerLegLength * scale;
      extrapolatedHumanModel.ElbowGripDistance = model.ElbowGripDistance * scale;
      extrapolatedHumanModel.SittingDepth = model.SittingDepth * scale;
      extrapolatedHumanModel.ButtocksKneeLength = model.ButtocksKneeLength * scale;
      extrapolatedHumanModel.ButtocksLegLength = model.ButtocksLegLength * scale;
      extrapolatedHumanModel.ThighHeight = model.ThighHeight * scale;
      extrapolatedHumanModel.ElbowToElbowWidth = model.ElbowToElbowWidth * scale;
      extrapolatedHumanModel.SittingHipWidth = model.SittingHipWidth * scale;

      // Arms
      extrapolatedHumanModel.UpperArmLength = model.UpperArmLength * scale;
      extrapolatedHumanModel.ForeArmLength = model.ForeArmLength * scale;
      extrapolatedHumanModel.BellyDepth = model.BellyDepth * scale;
      extrapolatedHumanModel.PalmLength = model.PalmLength * scale;

      // Hands
      extrapolatedHumanModel.HandLength = model.HandLength * scale;

      // Head
      extrapolatedHumanModel.HeadLength = model.HeadLength * scale;
      extrapolatedHumanModel.HeadHeight = model.HeadHeight * scale;
      extrapolatedHumanModel.HeadWidth = model.HeadWidth * scale;
      extrapolatedHumanModel.InterpupillaryDistance = model.InterpupillaryDistance * scale;
      extrapolatedHumanModel.FaceHeight = model.FaceHeight * scale;

      return extrapolatedHumanModel;
    }

    #endregion
  }

    /// <summary>
    /// MonoBehaviour that only exposes a public HumanModel reference, which Unity serializes so a
    /// scene object can point at a model asset; it holds no logic.
    /// </summary>
    public class HumanModelContainer : MonoBehaviour
    {
        public HumanModel HumanModel;
    }

    /// <summary>
    /// Static helpers that turn one eye height into a model by choosing neighbouring presets, plus
    /// the float Map extension that yields the blend weight.
    /// </summary>
    public static class HumanModelUtility
    {
        // Read through the profiles' getters each time, so a destroyed profile is rebuilt, not kept.
        static private HumanModel[] _models => new HumanModel[]
        {
            HumanModel.FIVE_PERCENTILE_FEMALE,
            HumanModel.FIFTY_PERCENTILE_FEMALE,
            HumanModel.NINETYFIVE_PERCENTILE_FEMALE,
            HumanModel.FIVE_PERCENTILE_MALE,
            HumanModel.FIFTY_PERCENTILE_MALE,
            HumanModel.NINETYFIVE_PERCENTILE_MALE
        };

        /// <summary>
        /// Picks one of three paths: with neighbours on both sides it interpolates, with one side
        /// only it scales that preset. Any non-null result is a fresh instance, never a cached
        /// preset. With these presets both neighbours are missing only when eyeHeight is NaN,
        /// because every comparison with NaN is false, and then null is returned.
        /// </summary>
        static public HumanModel GetEstimatedHumanModel(float eyeHeight)
        {
            var smallerModel = GetClosestSmallerModel(eyeHeight);
            var tallerModel = GetClosestTallerModel(eyeHeight);

            HumanModel result = null;

            if (smallerModel != null && tallerModel != null)
            {
                // Since smallerModel.EyeHeight < eyeHeight < tallerModel.EyeHeight strictly, the
                // bounds differ and the weight lies strictly between 0 and 1; for 1.6 it is (1.6 -
                // 1.53) / (1.605 - 1.53) ≈ 0.933.
                float percentage = eyeHeight.Map(smallerModel.EyeHeight, tallerModel.EyeHeight, 0, 1);
                result = HumanModel.InterpolateHumanModel(smallerModel, tallerModel, percentage);
            }
            else if (smallerModel != null)
            {
                // Only a smaller neighbour exists above the tallest preset, so that preset is
                // scaled up to the request.
                result = HumanModel.ExtrapolateHumanModel(smallerModel, eyeHeight);
            }
            else if (tallerModel != null)
            {
                // Only a taller neighbour exists below the shortest preset, or at exactly 1.43, so
                // it is scaled down to the request.
                result = HumanModel.ExtrapolateHumanModel(tallerModel, eyeHeight);
            }

            return result;
        }

        /// <summary>
        /// Finds the preset with the largest EyeHeight strictly below eyeHeight. Starting from 0
        /// means presets with EyeHeight 0 or below are never chosen, and an exact match is skipped,
        /// so a request of 1.53 returns female-50 rather than male-5. On ties the earlier array
        /// entry wins, since later equal values fail the strict greater-than test.
        /// </summary>
        static private HumanModel GetClosestSmallerModel(float eyeHeight)
        {
            float closestEyeHeight = 0;
            int index = -1;

            // Every mention of _models builds a new array and reads all six getters, so each loop
            // pass rebuilds the array for the length check and the element reads.
            for (int i = 0; i < _models.Length; ++i)
            {
                if (_models[i].EyeHeight > closestEyeHeight && _models[i].EyeHeight < eyeHeight)
                {
                    closestEyeHeight = _models[i].EyeHeight;
                    index = i;
                }
            }

            if (index == -1)
                return null;

            return _models[index];
        }

        /// <summary>
        /// Finds the preset with the smallest EyeHeight strictly above eyeHeight. A request of 1.53
        /// returns female-95, so the exact match male-5 is neither neighbour and the result blends
        /// female-50 and female-95 at (1.53 - 1.515) / (1.605 - 1.515) ≈ 0.167.
        /// </summary>
        static private HumanModel GetClosestTallerModel(float eyeHeight)
        {
            // int.MaxValue is converted to float and serves as a starting bound that any real
            // EyeHeight falls below.
            float closestEyeHeight = int.MaxValue;
            int index = -1;

            for (int i = 0; i < _models.Length; ++i)
            {
                if (_models[i].EyeHeight < closestEyeHeight && _models[i].EyeHeight > eyeHeight)
                {
                    closestEyeHeight = _models[i].EyeHeight;
                    index = i;
                }
            }

            if (index == -1)
                return null;

            return _models[index];
        }

        /// <summary>
        /// Linearly remaps value from [valueMin, valueMax] to [resultMin, resultMax]. Because
        /// Mathf.Lerp clamps its weight, values outside the source range map to the nearest end, so
        /// Map(2, 0, 1, 0, 10) gives 10, not 20. A reversed source range still works, as the
        /// fraction flips sign with the denominator.
        /// </summary>
        static public float Map(this float value, float valueMin, float valueMax, float resultMin, float resultMax)
        {
            // Equal bounds would make the division below zero over zero, so resultMin is returned
            // instead.
            if (valueMin == valueMax)
                return resultMin;

            // For value 1.6, bounds 1.53 and 1.605 and targets 0 and 1, this is Lerp(0, 1, 0.933)
            // = 0.933.
            return Mathf.Lerp(resultMin, resultMax, (value - valueMin) / (valueMax - valueMin));
        }
    }
}
