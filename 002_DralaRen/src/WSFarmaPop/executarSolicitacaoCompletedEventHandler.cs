#pragma warning disable 1591

namespace DralaRen.WSFarmaPop {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void executarSolicitacaoCompletedEventHandler(object sender, executarSolicitacaoCompletedEventArgs e);
}

#pragma warning restore 1591
