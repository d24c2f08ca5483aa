/*
 * Names VRML node kinds, property fields and USE/DEF reference markers, each enum with a None
 * member. The lower-case members keep the casing of VRML field names.
 */
namespace CAD2VR.VRMLImport
{
    public enum VRMLNodeType
    {
        None = 0,
        WorldInfo = 1,
        NavigationInfo = 2,
        Viewpoint = 3,
        PointLight = 4,
        SpotLight = 5,
        Group = 6,
        Transform = 7,
        children = 8,
        Shape = 9,
        appearance = 10,
        material = 11,
        texture = 12,
        geometry = 13,
        coord = 14,
        normal = 15,
        texCoord = 16,
        Anchor = 17,
        description = 18
    }

    public enum VRMLPropType
    {
        None = 0,
        info = 1,
        title = 2,
        avatarSize = 3,
        orientation = 4,
        position = 5,
        radius = 6,
        ambientIntensity = 7,
        attenuation = 8,
        color = 9,
        location = 10,
        beamWidth = 11,
        cutOffAngle = 12,
        direction = 13,
        diffuseColor = 14,
        shininess = 15,
        specularColor = 16,
        transparency = 17,
        ccw = 18,
        point = 19,
        vector = 20,
        coordIndex = 21,
        normalIndex = 22,
        texCoordIndex = 23,
        translation = 24,
        rotation = 25
    }

    public enum VRMLUseType
    {
        /// <summary>
        /// Numbering starts at 1 here, so default(VRMLUseType), which is 0, matches no member, not
        /// even None.
        /// </summary>
        None = 1,
        USE = 2,
        DEF = 3
    }
}
