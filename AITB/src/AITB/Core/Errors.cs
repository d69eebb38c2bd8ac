/*
 * Empty class with a default constructor and no members.
 */
using AITB.Solvers;
using AITB.Settings;

namespace AITB.Core
{
    public class Errors
    {
        public Errors()
        { 
        
        }
    }
}
