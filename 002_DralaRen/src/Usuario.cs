/*
 * Pharmacy and seller logins and passwords, copied into the user DTO of every request both service
 * calls make. All four start as empty strings.
 */
using System.Runtime.InteropServices;

namespace DralaRen
{
    [ClassInterface(ClassInterfaceType.None)]
    public class Usuario : iUsuario
    {
        public string senhaFarmacia { get; set; }
        public string usuarioFarmacia { get; set; }
        public string usuarioVendedor { get; set; }
        public string senhaVendedor { get; set; }

        public Usuario()
        {
            senhaFarmacia = string.Empty;
            usuarioFarmacia = string.Empty;
            usuarioVendedor = string.Empty;
            senhaVendedor = string.Empty;
        }
    }
}
