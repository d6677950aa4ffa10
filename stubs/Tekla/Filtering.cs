// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Filter expressions, evaluated by the stand-in against the model's objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;

namespace Tekla.Structures.Filtering
{
    public abstract class FilterExpression
    {
        internal FilterExpression()
        {
        }
    }

    /// <summary>A number read from each model object (null when the object has none).</summary>
    public abstract class NumericFilterExpression : FilterExpression
    {
        internal abstract double? Read(ModelObject modelObject);
    }

    /// <summary>A text read from each model object (null when the object has none).</summary>
    public abstract class StringFilterExpression : FilterExpression
    {
        internal abstract string Read(ModelObject modelObject);
    }

    public class NumericConstantFilterExpression : FilterExpression
    {
        internal readonly double Value;

        public NumericConstantFilterExpression(TeklaStructuresDatabaseTypeEnum value)
        {
            Value = (int)value;
        }
    }

    public class StringConstantFilterExpression : FilterExpression
    {
        internal readonly string Value;

        public StringConstantFilterExpression(string value)
        {
            Value = value ?? "";
        }
    }

    public enum NumericOperatorType
    {
        IS_EQUAL
    }

    /// <summary>IS_EQUAL compares whole texts, case and all; there are no wildcards.</summary>
    public enum StringOperatorType
    {
        IS_EQUAL
    }

    public enum BinaryFilterOperatorType
    {
        LOGICAL_AND
    }

    /// <summary>A value read from an object compared with a constant.</summary>
    public class BinaryFilterExpression : FilterExpression
    {
        private readonly NumericFilterExpression numeric;
        private readonly NumericConstantFilterExpression numericConstant;
        private readonly StringFilterExpression text;
        private readonly StringConstantFilterExpression textConstant;

        public BinaryFilterExpression(NumericFilterExpression left, NumericOperatorType operatorType, NumericConstantFilterExpression right)
        {
            numeric = left;
            numericConstant = right;
        }

        public BinaryFilterExpression(StringFilterExpression left, StringOperatorType operatorType, StringConstantFilterExpression right)
        {
            text = left;
            textConstant = right;
        }

        internal bool Matches(ModelObject modelObject)
        {
            if (numeric != null)
                return numeric.Read(modelObject) == numericConstant.Value;
            return text.Read(modelObject) == textConstant.Value;
        }
    }

    public class BinaryFilterExpressionItem
    {
        internal readonly BinaryFilterExpression Expression;

        public BinaryFilterExpressionItem(BinaryFilterExpression expression)
            : this(expression, BinaryFilterOperatorType.LOGICAL_AND)
        {
        }

        /// <summary>The operator joins this item to the next; LOGICAL_AND is the only one.</summary>
        public BinaryFilterExpressionItem(BinaryFilterExpression expression, BinaryFilterOperatorType operatorType)
        {
            Expression = expression;
        }
    }

    /// <summary>Items joined by their operators; LOGICAL_AND (the only one) needs every item to hold.</summary>
    public class BinaryFilterExpressionCollection : IEnumerable<BinaryFilterExpressionItem>
    {
        private readonly List<BinaryFilterExpressionItem> items = new List<BinaryFilterExpressionItem>();

        public void Add(BinaryFilterExpressionItem item)
        {
            items.Add(item);
        }

        public IEnumerator<BinaryFilterExpressionItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>An empty collection matches nothing.</summary>
        internal bool Matches(ModelObject modelObject)
        {
            return items.Count > 0 && items.All(item => item.Expression.Matches(modelObject));
        }
    }
}

namespace Tekla.Structures.Filtering.Categories
{
    public static class ObjectFilterExpressions
    {
        /// <summary>The object's kind: PART for parts, nothing for other objects.</summary>
        public sealed class Type : NumericFilterExpression
        {
            internal override double? Read(ModelObject modelObject)
            {
                if (modelObject is Part) return (int)TeklaStructuresDatabaseTypeEnum.PART;
                return null;
            }
        }
    }

    public static class PartFilterExpressions
    {
        /// <summary>The part's PART_POS report property.</summary>
        public sealed class PositionNumber : StringFilterExpression
        {
            internal override string Read(ModelObject modelObject)
            {
                string value = null;
                if (!(modelObject is Part) || !modelObject.GetReportProperty("PART_POS", ref value)) return null;
                return value;
            }
        }

        /// <summary>"1" for the main part of its assembly, "0" for other parts.</summary>
        public sealed class PrimaryPart : StringFilterExpression
        {
            internal override string Read(ModelObject modelObject)
            {
                Part part = modelObject as Part;
                if (part == null) return null;
                return part.GetAssembly().GetMainPart() == part ? "1" : "0";
            }
        }
    }

    public static class AssemblyFilterExpressions
    {
        /// <summary>The ASSEMBLY_POS report property of the part (or assembly).</summary>
        public sealed class PositionNumber : StringFilterExpression
        {
            internal override string Read(ModelObject modelObject)
            {
                string value = null;
                if (!modelObject.GetReportProperty("ASSEMBLY_POS", ref value)) return null;
                return value;
            }
        }
    }
}
