/*
 * Two values; Tekla2TubesT is 0 and so the default.
 */
namespace TeklaForm
{
    /// <summary>
    /// 导出格式，对应主窗体的两个标签页：第一页导出.t2t/.x2t，第二页导出.t2f/.x2f
    /// </summary>
    public enum FileFormat
    {
        Tekla2TubesT,
        Tekla2FACut
    }
}
