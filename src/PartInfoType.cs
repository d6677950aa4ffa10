/*
 * None has no explicit number and so takes 3, after the three dropdown values.
 */
namespace TeklaForm
{
    /// <summary>
    /// 表格的筛选规则，前三个值与编辑表格窗口下拉框的顺序一致
    /// </summary>
    public enum PartInfoType
    {
        PartNum = 0,
        AssemblyNum = 1,
        PartNumAndAssemblyNum = 2,
        None
    }
}
