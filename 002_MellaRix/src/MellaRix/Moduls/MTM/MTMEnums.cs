namespace MellaRix.Moduls.MTM
{
    /// <summary>
    /// Hand of an MTM record; the records store the member name ("left", "right").
    /// </summary>
    public enum Side
    {
        left,
        right,
        /// <summary>Misspelt alias of <see cref="right"/> (same value, so it compares and prints as "right").</summary>
        rigth = right
    }

    /// <summary>
    /// Whether the two hands are tracked as separate records or as one.
    /// </summary>
    public enum TrackingHandType
    {
        None,
        Separately,
        Both
    }

    /// <summary>
    /// How a component moved between two contacts.
    /// </summary>
    public enum MovementType
    {
        None,
        LineMovement
    }

    /// <summary>
    /// Kind of supply of an action record (stored as the member name).
    /// </summary>
    public enum SupplyType
    {
        none,
        separated,
        bulk
    }

    /// <summary>
    /// Floor of a walking step (C11), stored as the member name.
    /// </summary>
    public enum FloorCondition
    {
        normal,
        uneven,
        slippery
    }

    /// <summary>
    /// Grasp of a reach or move record, stored as the member name.
    /// </summary>
    public enum ArmGraspType
    {
        gripFourFingers,
        gripFingertips,
        gripWholeHand
    }

    /// <summary>
    /// The arm motions that MTMManager dispatches to the MTM tool.
    /// </summary>
    public enum ArmMotionsType
    {
        ObtainObject,
        MoveObjectToPointOfUse,
        UseObject,
        MoveObjectToOtherHand,
        MoveObjectToOtherPosition,
        HoldObject,
        PutObjectDown,
        GenerateFromHandleObject
    }

    /// <summary>
    /// How the reached part is supplied (C21), stored as the member name.
    /// </summary>
    public enum ArmSupply
    {
        separatedVarying,
        separatedOrdered,
        bulk
    }

    /// <summary>
    /// Symmetry of a two-handed action, stored as the member name.
    /// </summary>
    public enum ArmSymmetry
    {
        symmetric,
        asymmetric
    }

    /// <summary>
    /// Positioning tolerance classes in millimetres; the records store their range codes.
    /// </summary>
    public enum ArmTolerance
    {
        ZeroToPointFour,
        PointFiveToOnePointFive,
        OnePointSixToSix,
        SixPointOneToTwelvePointFive,
        AboveTwelvePointFive
    }

    /// <summary>
    /// Body motions reported by the human tracking.
    /// </summary>
    public enum BodyMotionsType
    {
        None,
        Walk,
        Turn
    }

    /// <summary>
    /// Walking direction of a step (C11), stored as the member name.
    /// </summary>
    public enum C11Direction
    {
        forwards,
        backwards,
        sideways
    }

    /// <summary>
    /// Turning angle class of a body rotation (C12).
    /// </summary>
    public enum C12RotationRangeType
    {
        From45to89,
        From90to180,
        Above180
    }

    /// <summary>
    /// Base posture (C51), stored as the member name.
    /// </summary>
    public enum C51Posture
    {
        standing,
        sitting,
        kneeling,
        lying
    }

    /// <summary>Trunk bend forward in degrees (C52).</summary>
    public enum C52Posture
    {
        MinusTenToFortyFive,
        FortySixToNinety,
        NinetyOneToOneThirtyFive,
        OneThirtySixToOneEighty,
        OneEightyOneToThreeFortyNine
    }

    /// <summary>Trunk angle class in degrees (C53).</summary>
    public enum C53Posture
    {
        ZeroToTwenty,
        TwentyOneToFortyFive,
        FortySixToSixty,
        SixtyOneToOneTwenty,
        OneTwentyOneToThreeThirty,
        ThreeThirtyOneToThreeFiftyNine
    }

    /// <summary>Angle class in degrees (C54).</summary>
    public enum C54Posture
    {
        MinusNinetyToMinusFortySix,
        MinusFortyFiveToMinusThirtyOne,
        MinusThirtyToMinusSixteen,
        MinusFifteenToFifteen,
        SixteenToThirty,
        ThirtyOneToFortyFive,
        FortySixToNinety,
        NinetyOneToTwoSixtyNine
    }

    /// <summary>Angle class in degrees (C55).</summary>
    public enum C55Posture
    {
        MinusNinetyToMinusThirtyOne,
        MinusThirtyToMinusSixteen,
        MinusFifteenToFifteen,
        SixteenToThirty,
        ThirtyOneToNinety,
        NinetyOneToTwoSixtyNine
    }

    /// <summary>Angle class in degrees (C56).</summary>
    public enum C56Posture
    {
        MinusNinetyToMinusOne,
        ZeroToTwenty,
        TwentyOneToNinety,
        NinetyOneToTwoSixtyNine
    }

    /// <summary>Angle class in degrees (C57).</summary>
    public enum C57Posture
    {
        MinusNinetyToMinusFortySix,
        MinusFortyFiveToFortyFive,
        FortySixToNinety,
        NinetyOneToTwoSixtyNine
    }

    /// <summary>Angle class in degrees (C58).</summary>
    public enum C58Posture
    {
        MinusNinetyToMinusEleven,
        MinusTenToTen,
        ElevenToNinety,
        NinetyOneToTwoSixtyNine
    }

    /// <summary>Angle class in degrees (C61).</summary>
    public enum C61Posture
    {
        ZeroToTwenty,
        TwentyOneToSixty,
        SixtyOneToThreeFiftyNine
    }

    /// <summary>Angle class in degrees (C62).</summary>
    public enum C62Posture
    {
        ZeroToTwenty,
        TwentyOneToSixty,
        SixtyOneToThreeFiftyNine
    }

    /// <summary>Hand state (C63); the member names are the export codes.</summary>
    public enum C63Posture
    {
        fullyClosed,
        fullyOpened,
        other
    }

    /// <summary>Angle class in degrees (C64).</summary>
    public enum C64Posture
    {
        MinusTenToSeventyFive,
        SeventySixToOneHundredFive,
        OneHundredSixToThreeFortyNine
    }

    /// <summary>Angle class in degrees (C65).</summary>
    public enum C65Posture
    {
        MinusNinetyToMinusFortySix,
        MinusFortyFiveToFortyFive,
        FortySixToNinety,
        NinetyOneToTwoSixtyNine
    }

    /// <summary>Angle class in degrees (C66).</summary>
    public enum C66Posture
    {
        MinusOneTwentyToMinusFiftyNine,
        MinusSixtyToSixty,
        SixtyOneToOneTwenty,
        OneTwentyOneToTwoThirtyNine
    }

    /// <summary>Angle class in degrees (C67).</summary>
    public enum C67Posture
    {
        MinusNinetyToMinusSixteen,
        MinusFifteenToTwenty,
        TwentyOneToNinety,
        NinetyOneToTwoSixtyNine
    }
}
