/*
 * Plain property holders for plugin handler registrations read from the database. PluginManager
 * fills GSLEventHandler with the vendor, plugin, assembly, class and method names it needs to
 * locate and call a plugin, and the other class holds a folder-based variant of the same fields.
 */
using VeldeBex;
using System.Windows.Forms;

public class GSLEventHandler_Back
{
    public int Code { get; set; } // DB Level Code
    public string Hook_Event_Code { get; set; }
    public string Sequence { get; set; }
    public string SubFolder_Name { get; set; }
    public string Assembly_Name { get; set; }
    public string Class_Name { get; set; }
    public string Method_Name { get; set; }
}

public class GSLEventHandler
{
    public int Code { get; set; } // DB Level Code
    public string Plugin_ShortCode { get; set; }
    public string Hook_Event_Code { get; set; }
    public string Sequence { get; set; }
    public string Vendor_ShortCode { get; set; }
    public string Assembly_Name { get; set; }
    public string Class_Name { get; set; }
    public string Method_Name { get; set; }
    public string EncryptionKey { get; set; }
}
