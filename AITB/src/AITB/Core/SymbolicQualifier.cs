/*
 * Turns a bin index into a readable label. Bin counts of 2 to 6 have fixed word lists ordered from
 * low to high, and anything outside them gets a generated name.
 */
namespace AITB.Core
{
    public class SymbolicQualifier
    {
        private readonly int _clusters;

        public SymbolicQualifier(int clusters)
        {
            // The cluster count is fixed at construction and decides which word list GetQualifier
            // uses.
            _clusters = clusters;
        }

        public string GetQualifier(int index)
        {
            if (_clusters == 2)
            {
                if (index == 0) return "Low";
                if (index == 1) return "High";
            }
            else if (_clusters == 3)
            {
                if (index == 0) return "Low";
                if (index == 1) return "Medium";
                if (index == 2) return "High";
            }
            else if (_clusters == 4)
            {
                if (index == 0) return "Low";
                if (index == 1) return "MediumLow";
                if (index == 2) return "MediumHigh";
                if (index == 3) return "High";
            }
            else if (_clusters == 5)
            {
                if (index == 0) return "VeryLow";
                if (index == 1) return "Low";
                if (index == 2) return "Medium";
                if (index == 3) return "High";
                if (index == 4) return "VeryHigh";
            }
            else if (_clusters == 6)
            {
                if (index == 0) return "VeryLow";
                if (index == 1) return "Low";
                if (index == 2) return "MediumLow";
                if (index == 3) return "MediumHigh";
                if (index == 4) return "High";
                if (index == 5) return "VeryHigh";
            }

            // Serves as the fallback for other cluster counts and out-of-range indexes. For
            // example, 7 clusters with index 2 give "C7Q2", and 2 clusters with index 3 give
            // "C2Q3".
            return $"C{_clusters}Q{index}";
        }
    }
}
