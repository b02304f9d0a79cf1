/*
 * Holds a concrete type name, its assembly and its registered name.
 */
namespace CustomTypeRegistrar
{
    public class AssemblyConcreteType
    {
        public string ConcreteType { get; set; }

        public string ConcreteAssembly { get; set; }

        public string RegisteredName { get; set; }
    }
}
