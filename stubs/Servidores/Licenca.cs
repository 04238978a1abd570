// Stand-in for the licence server (NFServer REST, URL_API_REST_NFSERVER): /licenca/validar/cnpj/{cnpj}
// and /licenca/desbloquear/cnpj/{cnpj}. It always refuses: a total block for the CNPJ asked about, and
// no trust release.
using System.Net;
using Newtonsoft.Json;

namespace Servidores
{
    public class Licenca : IServico
    {
        public string Prefixo { get { return "/nfserver/licenca/"; } }

        public void Atender(HttpListenerContext ctx)
        {
            string[] partes = ctx.Request.Url.AbsolutePath.Substring(Prefixo.Length).Trim('/').Split('/');
            if (ctx.Request.HttpMethod != "POST" || partes.Length != 3 || partes[1] != "cnpj")
            {
                Http.Responde(ctx, 404, "text/plain", "Caminho não atendido: " + ctx.Request.Url.AbsolutePath);
                return;
            }

            string cnpj = partes[2];
            string cnpjFormatado = cnpj.Length == 14 && long.TryParse(cnpj, out long numero) ? numero.ToString(@"00\.000\.000\/0000\-00") : cnpj;
            if (partes[0] == "validar")
                Http.Responde(ctx, 200, "application/json", JsonConvert.SerializeObject(new
                {
                    status = 4,
                    titulo = "LICENÇA BLOQUEADA",
                    mensagem = "Não há licença ativa para o CNPJ " + cnpjFormatado + "."
                }));
            else if (partes[0] == "desbloquear")
                Http.Responde(ctx, 200, "application/json", JsonConvert.SerializeObject(new
                {
                    tipo = "RECUSA",
                    codigo = cnpj,
                    mensagem = "Desbloqueio de confiança não autorizado para o CNPJ " + cnpjFormatado + "."
                }));
            else
                Http.Responde(ctx, 404, "text/plain", "Caminho não atendido: " + ctx.Request.Url.AbsolutePath);
        }
    }
}
