/*
 * Names a Collection of Parameter items and adds nothing to the base class.
 */
using System.Collections.ObjectModel;

namespace AITB.Core
{
    public class ParameterCollection : Collection<Parameter>
    {
        public ParameterCollection()
        {
        }
    }
}
