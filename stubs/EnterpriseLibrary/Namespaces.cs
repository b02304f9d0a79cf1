// Stand-in for Microsoft Enterprise Library: namespaces that the program's files name in a
// using directive without using any of their types. Each holds one internal marker so that the
// namespace exists.

namespace Microsoft.Practices.EnterpriseLibrary.Data.Oracle
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Instrumentation
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql.FieldMapping
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Configuration
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.CompositeValidation
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.PolicyInjection
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Properties
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.PropertyProxyValidators
{
    internal static class NamespaceMarker { }
}
