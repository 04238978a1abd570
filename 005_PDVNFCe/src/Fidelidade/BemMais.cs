/*
 * Connects the sale to the Bem Mais loyalty web service for one customer CPF at a time. Setting
 * the CPF clears the cached offers and asks the service whether the customer is registered.
 * ImprimeFilipetaCliente then loads that customer's offers and can save and print the offer slips
 * as PDFs. During the sale, ExisteMelhorDescontoParaProduto compares those offers with a product's
 * current discount and price. DescontoFinalVenda and ConfirmarPrimeiraCompra handle the
 * end-of-sale discount and first-purchase confirmation, sharing the ehPrimeiraCompra flag.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.Fidelidade
{
    public class BemMais
    {
        /// <summary>
        /// Copied from the branch parameter in the private constructor; if false, no web service
        /// client is ever created.
        /// </summary>
        private bool _estaLiberadoParaFilial;

        /// <summary>
        /// Also read from parameters, and only when the branch is enabled; it decides whether the
        /// slip prompt is shown.
        /// </summary>
        private bool imprimirFilipetaCliente;

        /// <summary>
        /// Stays null when the branch is not enabled, so VerificaCadastroClienteBemMais skips the
        /// lookup and ClientePossuiBemMais keeps its previous value.
        /// </summary>
        private WS.BemMaisFidelidade BemMaisWs;

        public Conexao.clsDBConexao CnDB { get; set; }

        /// <summary>
        /// Offers returned by the service for the current CPF; emptied on every CPF change and
        /// filled only by ObtenhaListaDeProdutos.
        /// </summary>
        private List<WS.BemMaisFidelidade.Oferta> ListaDeDescontos;

        private string _cpfCliente;

        public bool estaLiberadoParaFilial
        {
            get
            {
                return _estaLiberadoParaFilial;
            }
        }

        public string cpfCliente
        {
            get
            {
                return _cpfCliente;
            }
            set
            {
                _cpfCliente = value;
                // The list is reset before the lookup so offers from the previous customer are
                // never matched against the new one.
                ListaDeDescontos = new List<WS.BemMaisFidelidade.Oferta>();

                // An empty or null CPF skips the service call, which is how the public constructor
                // initialises without a network request.
                if (!String.IsNullOrEmpty(value))
                {
                    VerificaCadastroClienteBemMais();
                }
            }
        }

        public bool ClientePossuiBemMais { get; private set; }
        public bool FilialUsaDescontoPrimeiraCompra { get; private set; }
        public bool FilialUsaDescontoAniversario { get; private set; }
        public decimal percDescPrimeiraCompra { get; private set; }
        public decimal percDescAniversario { get; private set; }

        /// <summary>
        /// Filled by reference inside DescontoFinalVenda and only read for logging in
        /// ConfirmarPrimeiraCompra, so it reflects the last final-discount call.
        /// </summary>
        private bool ehPrimeiraCompra = false;

        /// <summary>
        /// Values are compared against each offer's nivelOferta after ToInt32, so they must match
        /// the numeric levels sent by the service.
        /// </summary>
        private enum nivelOfertaBemMais
        {
            [Description("1 - Produto")]
            produto = 1,
            [Description("2 - Marca")]
            marca = 2,
            [Description("3 - Família")]
            familia = 3,
            [Description("4 - Categoria")]
            categoria = 4
        }

        #region Construtores
        /// <summary>
        /// Runs first through the public constructor's this() chain. When the branch is enabled but
        /// the URL or token parameter is empty, ValidaConfiguracaoBemMais throws and the object is
        /// not built.
        /// </summary>
        private BemMais()
        {
            this._estaLiberadoParaFilial = Objetos.clsParametros.FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL;
            if (_estaLiberadoParaFilial)
            {
                imprimirFilipetaCliente = Objetos.clsParametros.FIDELIDADE_BEMMAIS_IMPRIMIR_FILIPETA_CLIENTE;
                if (ValidaConfiguracaoBemMais())
                    BemMaisWs = new WS.BemMaisFidelidade();
            }
        }

        /// <summary>
        /// Property setup runs after the private constructor, so the CPF assignment already sees
        /// the final BemMaisWs value.
        /// </summary>
        public BemMais(Conexao.clsDBConexao _CnDB) : this()
        {
            CnDB = _CnDB;
            ClientePossuiBemMais = false;
            cpfCliente = String.Empty;
        }
        #endregion Construtores

        #region Implementacao Padrao Metodos de Venda
        /// <summary>
        /// Valida se configuração do BEM MAIS foi setada na base de dados.
        /// </summary>
        /// <returns></returns>
        public bool ValidaConfiguracaoBemMais()
        {
            // Both missing settings are collected before throwing, so one message lists every
            // absent parameter instead of stopping at the first.
            StringBuilder ListaDeInformacoesFaltantes = new StringBuilder();
            if (String.IsNullOrEmpty(Objetos.clsParametros.FIDELIDADE_BEMMAIS_URL_WEBSERVICE))
            {
                ListaDeInformacoesFaltantes.Append(" - URL da Fidelidade Bem Mais não configurado (URL_WEBSERVICE_FIDELIDADE_BEMMAIS)\n");
            }

            if (String.IsNullOrEmpty(Objetos.clsParametros.FIDELIDADE_BEMMAIS_TOKEN_ACESSO))
            {
                ListaDeInformacoesFaltantes.Append(" - Token de acesso à Fidelidade Bem Mais não configurado (TOKEN_ACESSO_FIDELIDADE_BEMMAIS)\n");
            }
            if (ListaDeInformacoesFaltantes.Length > 0)
            {
                throw new Exception($"Configurações do Fidelidade Bem Mais não foram localizadas:\n{ListaDeInformacoesFaltantes.ToString()}");
            }
            return true;
        }
        #endregion Implementacao Padrao Metodos de Venda

        private void VerificaCadastroClienteBemMais()
        {
            if (BemMaisWs != null)
                ClientePossuiBemMais = BemMaisWs.ClientePossuiCadastroBemMais(_cpfCliente);
        }

        /// <summary>
        /// Imprime Filipeta do Cliente(CPF) caso configuração para imprimir esteja setado.
        /// </summary>
        public void ImprimeFilipetaCliente()
        {
            if (ClientePossuiBemMais)
            {
                // Offers are loaded before the print prompt, so they are available for discount
                // lookups even when printing is off or the operator answers no.
                ObtenhaListaDeProdutos();
                if (imprimirFilipetaCliente)
                {
                    if (clsFuncoes.Pergunta("Este cliente participa do programa Bem Mais. \nDeseja imprimir a filipeta com os itens em desconto?") == DialogResult.Yes)
                    {
                        List<WS.BemMaisFidelidade.Filipeta> arrayFilipetas = BemMaisWs.ObtemFilipetaClientePdf(cpfCliente);
                        if (arrayFilipetas != null)
                        {
                            foreach (WS.BemMaisFidelidade.Filipeta filipeta in arrayFilipetas)
                            {

                                // Every returned slip is saved to disk; it is sent to the printer
                                // unless its naoImprimir flag converts to true.
                                EmiteArquivos(filipeta.PdfProdutos, !filipeta.naoImprimir.ToBool());

                            }
                        }
                        else
                        {
                            clsFuncoes.Critica("Falha ao imprimir filipeta.");
                        }

                    }
                }
            }
        }
        
        /// <summary>
        /// Grava PDF de filipeta na PAstaFilipetas para ser impresso.
        /// </summary>
        /// <param name="pdfFilipeta">Arquivo em PDF a ser emitido</param>
        private void EmiteArquivos(byte[] pdfFilipeta, bool imprime)
        {
            try
            {
                if (pdfFilipeta != null)
                {
                    // The name is a backslash, the CPF and a timestamp to the second; it is
                    // appended directly to the folder path, which therefore should not end with a
                    // separator.
                    StringBuilder sNomeArqPDF = new StringBuilder().AppendFormat(@"\{0}{1}", cpfCliente, DateTime.Now.FormatarData("ddMMyyHHmmss"));
                    if (!Directory.Exists(clsObjetos.sCampinhoFilipetas))
                        Directory.CreateDirectory(clsObjetos.sCampinhoFilipetas);

                    String sCaminhoNomeArqPDF = $"{clsObjetos.sCampinhoFilipetas}{sNomeArqPDF}";
                    string arquivoFilipeta = $"{sCaminhoNomeArqPDF}.pdf";

                    // WriteAllBytes replaces any existing file with the same name, such as a
                    // second slip for the same CPF within the same second.
                    File.WriteAllBytes(arquivoFilipeta, pdfFilipeta);
                    if (imprime)
                    {
                        iECNF.ImprimeArquivoDireto(arquivoFilipeta, enumImpLocalImpressao.ImpressoraPadrao);
                    }
                }
                else
                {
                    // Thrown only to reach the catch below, so a null PDF produces the same
                    // operator warning and log entry as a write or print error, and nothing
                    // propagates to the caller.
                    throw new Exception("BemMaisFidelidade.EmiteArquivos retornou um PDF nulo.");
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Houve um erro ao emitir a Filipeta.");
                clsFuncoes.LogSistema(ex.Message);
            }
        }

        
        
        /// <summary>
        /// Obtém a Lista de Descontos do Cliente.
        /// </summary>
        private void ObtenhaListaDeProdutos()
        {
            ListaDeDescontos = BemMaisWs.ObtemListaDescontosCliente(cpfCliente);
        }

        /// <summary>
        /// Obtém o desconto final de venda do cliente.
        /// </summary>
        /// <param name="descricaoDesconto">retorna por referencia a descrição do desconto</param>
        /// <returns>Valor do Desconto Total</returns>
        public decimal DescontoFinalVenda(ref String descricaoDesconto)
        {
            // The service also fills ehPrimeiraCompra by reference; calling this before
            // ConfirmarPrimeiraCompra lets that method log the returned flag.
            return BemMaisWs.ObtemDescontoFinalDeVendaCliente(cpfCliente, ref descricaoDesconto, ref ehPrimeiraCompra);

        }

        /// <summary>
        /// Confirma a primeira compra do Cliente no dia atual.
        /// </summary>
        public void ConfirmarPrimeiraCompra()
        {
            try
            {
                clsFuncoes.LogSistema("ConfirmarPrimeiraCompra BEM MAIS... Eh primeira compra? : " + (ehPrimeiraCompra ? "SIM" : "NAO"));

                clsFuncoes.LogSistema("ConfirmarPrimeiraCompra BEM MAIS");
                // The confirmation is sent whenever a CPF is set; ehPrimeiraCompra only appears in
                // the log above and does not gate the call. The date comes from clsFuncoes.GetData
                // in dd/MM/yyyy form.
                if (!String.IsNullOrEmpty(cpfCliente))
                    if (BemMaisWs.ConfirmarPrimeiraCompra(cpfCliente, clsFuncoes.GetData().FormatarData("dd/MM/yyyy")))
                        clsFuncoes.LogSistema($"ConfirmarPrimeiraCompra BEM MAIS -- Confirmada para o cliente(CPF): {cpfCliente}");

            }
            catch (Excecao ex)
            {
                clsFuncoes.LogSistema(string.Format("Problemas ao confirmar primeria compra BEM MAIS, do Cliente {0}. \n Descrição do Erro: {1}", cpfCliente, ex.Message));
            }
        }

        /// <summary>
        /// Verifica se existe melhor desconto para o produto informado
        /// </summary>
        /// <param name="arvProd">Produto para pesquisar nas ofertas</param>
        /// <param name="melhorDesconto">Valor do melhor desconto encontrado na execução</param>
        /// <param name="melhorPreco">Valor do melhor preço encontrado na execução</param>
        /// <returns></returns>
        public bool ExisteMelhorDescontoParaProduto(PersistenciaDB.Produtos.ArvoreMercadologicaProduto arvProd, ref double melhorDesconto, ref double melhorPreco)
        {
            bool retornaMelhorOferta = false;
            WS.BemMaisFidelidade.Oferta ofertaTemp = null;
            double _tempMelhorDesconto = melhorDesconto;
            double _tempMelhorPreco = melhorPreco;
            bool ofertaProdutoSalva = false;

            PersistenciaDB.Produtos.ArvoreMercadologicaProduto _arvProd = arvProd;

            // With no cached offers, the temporary values stay equal to the inputs and the method
            // returns false.
            if (ListaDeDescontos.Count > 0)
            {
                //Procura nos das ofertas do produto
                ofertaTemp = ListaDeDescontos.Find(oferta => oferta.nivelOferta.ToInt32() == (Int32)nivelOfertaBemMais.produto
                                                            && oferta.codItemOferta.ToLong() == _arvProd.codProduto);

                // ofertaProdutoSalva becomes true only when a product-level offer wins on unit
                // price. A product-level percentage offer leaves it false, so brand and family
                // offers are still checked.
                if (ofertaTemp != null)
                    if (VerificaMelhorDesconto(ofertaTemp, ref _tempMelhorDesconto, ref _tempMelhorPreco))
                        ofertaProdutoSalva = true;

                if (!ofertaProdutoSalva)
                {
                    //Procura nos das ofertas da marca
                    if (arvProd.codMarca > 0 && arvProd.codCategoria > 0)
                    {
                        // A brand offer must match both the brand and the category, and is only
                        // searched when both codes are positive.
                        ofertaTemp = ListaDeDescontos.Find(oferta => oferta.nivelOferta.ToInt32() == (Int32)nivelOfertaBemMais.marca
                                                                    && oferta.codItemOferta.ToLong() == _arvProd.codMarca
                                                                    && oferta.codCategoria.ToLong() == _arvProd.codCategoria);

                        if (ofertaTemp != null)
                            VerificaMelhorDesconto(ofertaTemp, ref _tempMelhorDesconto, ref _tempMelhorPreco);
                    }


                    //Procura nos das ofertas da familia
                    if (arvProd.codFamilia > 0)
                    {
                        // The family check runs after the brand check on the same running values,
                        // so it can only replace a result that it beats.
                        ofertaTemp = ListaDeDescontos.Find(oferta => oferta.nivelOferta.ToInt32() == (Int32)nivelOfertaBemMais.familia
                                                                && oferta.codItemOferta.ToLong() == _arvProd.codFamilia);

                        if (ofertaTemp != null)
                            VerificaMelhorDesconto(ofertaTemp, ref _tempMelhorDesconto, ref _tempMelhorPreco);
                    }
                }


            }
            // Both values were changed only through the temporary copies, so the caller's
            // variables are written back only when an offer improved one of them. Example:
            // discount 5 and price 10 are passed in and a family offer raises the discount to 7;
            // the refs become 7 and 10, and the method returns true.
            if (_tempMelhorDesconto != melhorDesconto || _tempMelhorPreco != melhorPreco)
            {
                melhorDesconto = _tempMelhorDesconto;
                melhorPreco = _tempMelhorPreco;

                retornaMelhorOferta = true;
            }

            return retornaMelhorOferta;
        }


        /// <summary>
        /// Verifica nos dados da oferta informada se existe um melhor desconto ou preço a ser aplicado.
        /// </summary>
        /// <param name="dadosOferta">Dados da Oferta</param>
        /// <param name="melhorDesconto">Valor do melhor desconto encontrado na execução</param>
        /// <param name="melhorPreco">Valor do melhor preço encontrado na execução</param>
        /// <returns></returns>
        private bool VerificaMelhorDesconto(WS.BemMaisFidelidade.Oferta dadosOferta, ref double melhorDesconto, ref double melhorPreco)
        {
            double ofertaDesconto;
            double _melhoDesconto = melhorDesconto;
            double _melhorPreco = melhorPreco;
            bool melhorSalvo = false;


            if (dadosOferta != null)
            {
                if (dadosOferta.txDesconto.Replace('.', ',').ToDouble() != 0)
                {
                    ofertaDesconto = dadosOferta.txDesconto.Replace('.', ',').ToDouble();
                    // A higher rate replaces the running discount but does not set melhorSalvo, so
                    // a percentage win is reported as false.
                    if (ofertaDesconto > _melhoDesconto)
                    {
                        _melhoDesconto = ofertaDesconto;
                    }
                }
                else
                {
                    // Example: running price 10 and valorUnitario "8.50" converting to 8.5; the
                    // price becomes 8.5 and the discount drops to 0, because a fixed offer price
                    // replaces a percentage.
                    if (_melhorPreco > dadosOferta.valorUnitario.Replace('.', ',').ToDouble())
                    {
                        _melhorPreco = dadosOferta.valorUnitario.Replace('.', ',').ToDouble();
                        _melhoDesconto = 0;

                        melhorSalvo = true;
                    }
                }

            }
            // Results are written back unconditionally; with a null offer or no improvement, the
            // caller's values are unchanged.
            melhorDesconto = _melhoDesconto;
            melhorPreco = _melhorPreco;

            return melhorSalvo;
        }
    }
}
