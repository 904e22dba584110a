/*
 * Declares an attribute whose constructor accepts one string and stores nothing.
 */
namespace FrameModeler
{
    class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}
