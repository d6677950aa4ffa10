/*
 * Stores one entry of a part's weld or boolean-cut signature: the main and secondary part
 * positions, the owning assembly and part positions, and the secondary's coordinate system
 * relative to the main. IsEqual compares entries using only the two part names and the relative
 * coordinate system.
 */
using Tekla.Structures.Geometry3d;

namespace TeklaForm
{
    struct SimpleWeld
    {
        public string MainPart;            // 主件PART_POS
        public string SecondaryPart;       // 次件PART_POS
        public string AssemblyPos;         // 构件ASSEMBLY_POS
        public string PartPos;             // 零件PART_POS
        public CoordinateSystem RelativeOcs; // 主件为1号，次件相对于主件1号的位置

        //判断两段焊缝是否足够相似
        public bool IsEqual(SimpleWeld other, double tolerance = 1E-6)
        {
            if (string.Compare(MainPart, other.MainPart) == 0 &&
                string.Compare(SecondaryPart, other.SecondaryPart) == 0 &&
                Geometry3DUtil.CoordinateEqual(RelativeOcs, other.RelativeOcs, tolerance))
            {
                return true;
            }
            return false;
        }
    }
}
