/*
 * Six values; the last three are boolean-part cases, and their integers follow declaration order
 * from 0.
 */
namespace TeklaForm
{
    /// <summary>
    /// 被检查零件所处的位置，用于生成备注
    /// </summary>
    public enum CheckedPartType
    {
        CPTMainPart,
        CPTBoltedPart,
        CPTPartInAssembly,
        CPTBooleanPart,
        CPTBooleanPartInBoltedPart,
        CPTBooleanPartInAssembly
    }
}
