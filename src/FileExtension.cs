/*
 * Values are implicit, FENone being 0 up to FET2T at 4, so comparisons follow declaration order.
 */
namespace TeklaForm
{
    /// <summary>
    /// 导出文件类型，按限制程度排序：检查只会把值往下降，大于BitXML的是基于XML的文件(X2T、T2T)
    /// </summary>
    public enum FileExtension
    {
        FENone,
        FEIFC,
        BitXML,
        FEX2T,
        FET2T
    }
}
