/*
 * Remark kinds an export can carry; ERTNone is first and so has the value 0, which is what an
 * unset field of this type holds, and the rest follow by order.
 */
namespace TeklaForm
{
    /// <summary>
    /// 导出备注的类型
    /// </summary>
    public enum ExportRemarkType
    {
        ERTNone,
        ERTContourPlate,
        ERTHasBooleanAdd,
        ERTBooleanHasBooleanPart,
        ERTBooleanHasCutPlane,
        ERTBooleanHasFitting,
        ERTUnrecognizedProfile,
        ERTHasUnknownBooleanPart,
        ERTHasUnknownBoolean,
        ERTHasBentPolyBeamBoolean,
        ERTCurvedBeam,
        ERTPolyBeam,
        ERTSpiralBeam,
        ERTNotBeam,
        ERTWarpedBeam,
        ERTCamberingBeam,
        ERTBooleanPolyBeam,
        ERTBooleanCurvedBeam
    }
}
