using System.Runtime.InteropServices;

namespace FprnM1C
{
    /// <summary>
    /// Base interface of IFprnM45; nothing is called through it, so it declares no members.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("8744B087-6CED-46CD-95DC-8315173CF3C7")]
    public interface IFprnMYZ
    {
    }
}
