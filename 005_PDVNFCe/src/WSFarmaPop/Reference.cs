namespace PDVNFCe.WSFarmaPop {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using DralaRen.WSFarmaPop;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void pesquisarAutorizacoesCompletedEventHandler(object sender, pesquisarAutorizacoesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void executarSolicitacaoCompletedEventHandler(object sender, executarSolicitacaoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void executarEstornoCompletedEventHandler(object sender, executarEstornoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void confirmarAutorizacaoCompletedEventHandler(object sender, confirmarAutorizacaoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void confirmarRecebimentoCompletedEventHandler(object sender, confirmarRecebimentoCompletedEventArgs e);
}
