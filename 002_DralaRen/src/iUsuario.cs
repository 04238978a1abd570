/*
 * Dual COM interface whose four read-write strings carry the same names as UsuarioDTO's
 * properties.
 */
namespace DralaRen
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
  public interface iUsuario
  {
      string senhaFarmacia { get; set; }

      string usuarioFarmacia { get; set; }

      string usuarioVendedor { get; set; }

      string senhaVendedor { get; set; }
  }
}
