/* Stands in for the Scope TEF client library (ScopeAPI.dll / libscopeapi.so) and its pinpad.
 * Runs the flows as ScopeAPI drives them: a TEF session (ScopeAbreSessaoTEF .. ScopeFechaSessaoTEF confirming or
 * undoing its transactions), debit and credit sales, cancellation (NSU of the sale typed on the collection screen,
 * amount must match), reprint of the last receipt, PIX (ScopeCompraCartaoVirtual: amount, wallet menu, QR code). The state is polled with ScopeStatus and answered with
 * ScopeGetParam/ScopeResumeParam; the result is read with ScopeObtemHandle, ScopeObtemCampoExt* and ScopeGetCupomEx.
 * The card is read at the pinpad: its number is the next line of pinpad.txt in the working folder (one entry a line);
 * the pinpad display goes to pinpad-display.txt. As the SiTef stand-in: a sale is approved when the card number
 * passes the Luhn check (else host code 14, cartao invalido) and the amount is at most LIMITE_CENTAVOS (else 51, saldo
 * insuficiente). A PIX is paid by the customer when pix.txt in the working folder holds the amount charged (e.g. 20,00):
 * the operator's query then approves it, any other amount or none refuses it (65582).
 * Transactions (card masked) are kept in Scope.trn in the working folder. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "pinpad.h"

#define MAXTRN 512
#define EM_ANDAMENTO 65024
#define CANCELADA 65282
#define LE_CARTAO 64764
#define LE_SENHA 64765
#define A_VISTA 64521
#define PARCELAS 64526
#define IMPRIME 64514
#define NSU_ORIGINAL 64541 /* the stand-in's own collection state for the NSU to cancel */
#define PIX_VALOR 64564
#define PIX_CARTEIRA 64647
#define PIX_QRCODE 64755
#define PIX_AGUARDA 64540
#define PIX_CANCELA 64637
#define PIX_RECUSADO 65582
#define HANDLE_BASE 0x100000

typedef struct { unsigned short Bandeira, FormatoDado, HabTeclas; char MsgOp1[64], MsgOp2[64], MsgCl1[64], MsgCl2[64];
                 char WrkKey[17]; unsigned short PosMasterKey; char PAN[20]; unsigned char UsaCripto, IdModo, AceitaDig;
                 char Reservado[105]; } coleta_t;

typedef struct { long nsu; int serv; long centavos; char st; char cartao[24]; long aut; int sessao; char data[8], hora[8]; long orig; int parc; } trn_t;

enum { DEBITO = 1, CREDITO = 2, CANCELAMENTO = 4, REIMPRESSAO = 8, PIX = 20 };

static trn_t trn[MAXTRN];
static int ntrn, aberto, sessao, carteira, servico, estado, apos, espera, parcelas, atual = -1, cupom = -1;
static long valor;
static char empresa[8], filial[8], pos[8], cartao[24];

static void carrega(void)
{
    FILE *f = fopen("Scope.trn", "r");
    ntrn = 0;
    if (!f) return;
    trn_t *t = trn;
    while (ntrn < MAXTRN && fscanf(f, "%ld|%d|%ld|%c|%23[^|]|%ld|%d|%7[^|]|%7[^|]|%ld|%d\n", &t->nsu, &t->serv, &t->centavos, &t->st,
               t->cartao, &t->aut, &t->sessao, t->data, t->hora, &t->orig, &t->parc) == 11)
        t = &trn[++ntrn];
    fclose(f);
}

static void grava(void)
{
    FILE *f = fopen("Scope.trn", "w");
    if (!f) return;
    for (int i = 0; i < ntrn; i++)
        fprintf(f, "%ld|%d|%ld|%c|%s|%ld|%d|%s|%s|%ld|%d\n", trn[i].nsu, trn[i].serv, trn[i].centavos, trn[i].st, trn[i].cartao,
                trn[i].aut, trn[i].sessao, trn[i].data, trn[i].hora, trn[i].orig, trn[i].parc);
    fclose(f);
}

int ScopeAbreSessaoTEF(void);

static const char *bandeira(const char *n) { return n[0] == 'P' ? "PIX" : n[0] == '4' ? "VISA" : n[0] == '5' ? "MASTERCARD" : n[0] == '3' ? "AMEX" : "ELO"; }

static void mostra(const char *msg)
{
    FILE *f = fopen("pinpad-display.txt", "w");
    if (f) { fprintf(f, "%s\n", msg ? msg : ""); fclose(f); }
}

/* The next entry at the pinpad (the first line of pinpad.txt, which is taken off the file). */
static trn_t *nova(int serv, long cents, const char *card)
{
    long nsu = 0;
    for (int i = 0; i < ntrn; i++) if (trn[i].nsu > nsu) nsu = trn[i].nsu;
    if (ntrn >= MAXTRN) return NULL;
    trn_t *t = &trn[ntrn++];
    memset(t, 0, sizeof *t);
    t->nsu = nsu + 1; t->serv = serv; t->centavos = cents; t->st = 'P'; t->sessao = sessao; t->parc = parcelas;
    long a = 0;
    for (const char *p = card; *p; p++) a = (a * 31 + *p) % 1000000;
    t->aut = (a + cents * 7 + t->nsu) % 1000000;
    size_t l = strlen(card);
    if (l > 10) snprintf(t->cartao, sizeof t->cartao, "%.6s%.*s%s", card, (int)(l - 10), "*********", card + l - 4);
    else copia(t->cartao, card, sizeof t->cartao);
    time_t agora = time(NULL);
    struct tm *tm = localtime(&agora);
    strftime(t->data, sizeof t->data, "%m%d", tm);
    strftime(t->hora, sizeof t->hora, "%H%M%S", tm);
    return t;
}

/* Begins a service in the open session; the state machine then runs through ScopeStatus/ScopeResumeParam. */
static int inicia(int serv, const char *Valor, int primeiro)
{
    if (!aberto) return 65025;
    if (!sessao) ScopeAbreSessaoTEF();
    carrega();
    servico = serv; valor = centavos(Valor); parcelas = 1; espera = 0; atual = -1; cartao[0] = 0;
    estado = primeiro;
    return 0;
}

/* Host answer after the collection: approves or declines, then the receipts are ready to print. */
static void autoriza(void)
{
    trn_t *t = NULL;
    carrega();
    if (servico == DEBITO || servico == CREDITO) {
        if (!luhn(cartao)) { estado = 14; return; }
        if (valor <= 0 || valor > LIMITE_CENTAVOS) { estado = 51; return; }
        t = nova(servico, valor, cartao);
    } else if (servico == CANCELAMENTO) {
        trn_t *o = NULL;
        for (int i = 0; i < ntrn; i++) if (trn[i].nsu == atol(cartao) && trn[i].serv <= CREDITO) o = &trn[i];
        if (!o || o->st == 'D') { estado = 65285; return; }
        if (o->st == 'X') { estado = 65284; return; }
        if (o->centavos != valor) { estado = 65287; return; }
        parcelas = o->parc;
        long orig = o->nsu;
        char card[24];
        copia(card, o->cartao, sizeof card);
        t = nova(CANCELAMENTO, valor, card);
        if (t) t->orig = orig;
    } else if (servico == REIMPRESSAO) {
        for (int i = 0; i < ntrn; i++) if (trn[i].st == 'C' || trn[i].st == 'X') cupom = i;
        estado = cupom < 0 ? 65297 : IMPRIME;
        return;
    }
    if (!t) { estado = 65302; return; }
    grava();
    atual = cupom = t - trn;
    estado = IMPRIME;
}

int ScopeOpen(const char *Modo, const char *Empresa, const char *Filial, const char *Pos)
{
    if (!Modo || strcmp(Modo, "2")) return 64001;
    if (!centavos(Empresa)) return 64002;
    if (!centavos(Filial)) return 64003;
    if (!centavos(Pos)) return 64004;
    copia(empresa, Empresa, sizeof empresa); copia(filial, Filial, sizeof filial); copia(pos, Pos, sizeof pos);
    aberto = 1;
    return 0;
}

int ScopeClose(void) { aberto = sessao = 0; return 0; }
int ScopeSetAplColeta(void) { return aberto ? 0 : 65025; }
int ScopeConfigura(int Id, int Param) { (void)Id; (void)Param; return aberto ? 0 : 65025; }

int ScopeAbreSessaoTEF(void)
{
    if (!aberto) return 65025;
    static int n;
    sessao = ++n + (int)(time(NULL) % 100000) * 100;
    return 0;
}

/* Acao 1 confirms, 0 undoes the pending transactions of the session; pending ones of an earlier run (power loss) are
 * undone and reported in DesfezTEFAposQuedaEnergia. A confirmed cancellation marks its sale cancelled ('X'). */
int ScopeFechaSessaoTEF(unsigned char Acao, unsigned char *DesfezTEFAposQuedaEnergia)
{
    if (!aberto) return 65025;
    carrega();
    if (DesfezTEFAposQuedaEnergia) *DesfezTEFAposQuedaEnergia = 0;
    for (int i = 0; i < ntrn; i++) {
        trn_t *t = &trn[i];
        if (t->st != 'P') continue;
        if (t->sessao != sessao || !sessao) {
            t->st = 'D';
            if (DesfezTEFAposQuedaEnergia) *DesfezTEFAposQuedaEnergia = 1;
            continue;
        }
        t->st = Acao == 1 ? 'C' : 'D';
        if (Acao == 1 && t->serv == CANCELAMENTO)
            for (int j = 0; j < ntrn; j++) if (trn[j].nsu == t->orig) trn[j].st = 'X';
    }
    grava();
    sessao = 0; servico = 0; estado = 0;
    return 0;
}

int ScopeCompraCartaoDebito(const char *Valor) { return inicia(DEBITO, Valor, LE_CARTAO); }
int ScopeCompraCartaoCredito(const char *Valor, const char *TxServico) { (void)TxServico; return inicia(CREDITO, Valor, LE_CARTAO); }
int ScopeCancelamento(const char *Valor, const char *TxServico) { (void)TxServico; return inicia(CANCELAMENTO, Valor, NSU_ORIGINAL); }
int ScopeReimpressaoComprovante(void) { int r = inicia(REIMPRESSAO, "", EM_ANDAMENTO); apos = 1; return r; }

/* Services this stand-in does not run. */
int ScopeConsultaCheque(const char *Valor) { (void)Valor; return 65292; }
int ScopeCompraCDC(const char *Valor) { (void)Valor; return 65292; }
int ScopeConsultaCDC(const char *Valor, const char *Tx) { (void)Valor; (void)Tx; return 65292; }
int ScopePreAutorizacaoCredito(const char *Valor, const char *Tx) { (void)Valor; (void)Tx; return 65292; }
int ScopeGarantiaDescontoCheque(const char *Valor) { (void)Valor; return 65292; }
int ScopeResumoVendas(void) { return 65292; }
int ScopeRecargaCelular(void) { return 65292; }
int ScopeConsultaMedicamento(int TipoConvenio, int CodigoRede) { (void)TipoConvenio; (void)CodigoRede; return 65292; }
int ScopeCompraMedicamento(int TipoConvenio, int CodigoRede, const char *NumCpFiscal) { (void)TipoConvenio; (void)CodigoRede; (void)NumCpFiscal; return 65292; }
int ScopeCompraCartaoVirtual(int CodBandeira, int Servico, int Dados, int Tamanho)
{
    (void)CodBandeira; (void)Servico; (void)Dados; (void)Tamanho;
    carteira = 0;
    return inicia(PIX, "", PIX_VALOR);
}

/* The PIX wallets (TipoTabela 2): one, "1:PIX". */
int ScopeMenuRecuperaItens(unsigned char TipoTabela, char *Buffer, int TamBuffer)
{
    if (servico != PIX || estado != PIX_CARTEIRA) return 65319;
    if (TipoTabela != 2) return 64001;
    snprintf(Buffer, TamBuffer, "1:PIX\n");
    return 0;
}

int ScopeMenuSelecionaItem(unsigned char Item)
{
    if (servico != PIX || estado != PIX_CARTEIRA) return 65319;
    if (Item != 1) return 65296;
    carteira = Item;
    return 0;
}

/* The amount the customer paid by PIX (pix.txt), taken off once read; -1 when nothing was paid. */
static long pago(void)
{
    char linha[64];
    FILE *f = fopen("pix.txt", "r");
    if (!f) return -1;
    long v = fgets(linha, sizeof linha, f) ? centavos(linha) : -1;
    fclose(f);
    remove("pix.txt");
    return v;
}

int ScopeObtemTipoViaReimpressao(unsigned char *EhReimpre, unsigned char *Via) { if (EhReimpre) *EhReimpre = 0; if (Via) *Via = 1; return 0; }
int ScopeReimpressaoOffLine(void) { return cupom < 0 ? 65297 : 0; }

int ScopeAbort(void) { if (servico) estado = CANCELADA; return 0; }

/* The state of the running service; a host answer (EM_ANDAMENTO) is seen once before it arrives. */
int ScopeStatus(void)
{
    if (!aberto) return 65025;
    if (estado == EM_ANDAMENTO && apos-- <= 0) autoriza();
    return estado;
}

int ScopeGetParam(int Status, coleta_t *p)
{
    if (!p) return 64002;
    memset(p, 0, sizeof *p);
    p->HabTeclas = 7; /* cancelar, ok, voltar */
    switch (Status) {
    case LE_CARTAO: copia(p->MsgOp1, "AGUARDANDO CARTAO NO PINPAD", 64); copia(p->MsgCl1, "INSIRA OU PASSE O CARTAO", 64); break;
    case LE_SENHA: copia(p->MsgOp1, "AGUARDANDO SENHA", 64); copia(p->MsgCl1, "DIGITE A SENHA", 64); break;
    case A_VISTA: copia(p->MsgOp1, "Credito", 64); copia(p->MsgOp2, "A vista? 1-Sim 0-Nao", 64); break;
    case PARCELAS: copia(p->MsgOp1, "Numero de parcelas", 64); copia(p->MsgOp2, "Parcelas:", 64); break;
    case NSU_ORIGINAL: copia(p->MsgOp1, "Cancelamento - digite o NSU da transacao", 64); copia(p->MsgOp2, "NSU da transacao", 64); break;
    case EM_ANDAMENTO: copia(p->MsgOp1, "AGUARDE, EM PROCESSAMENTO", 64); copia(p->MsgCl1, "AGUARDE...", 64); break;
    case IMPRIME: copia(p->MsgOp1, "TRANSACAO APROVADA", 64); copia(p->MsgCl1, "APROVADA", 64); break;
    case PIX_VALOR: copia(p->MsgOp1, "Valor do PIX", 64); break;
    case PIX_CARTEIRA: copia(p->MsgOp1, "Selecione a carteira PIX", 64); break;
    case PIX_QRCODE: copia(p->MsgOp1, "QR CODE PIX GERADO", 64); break;
    case PIX_AGUARDA: copia(p->MsgOp1, "Aguardando pagamento PIX", 64); copia(p->MsgOp2, "1:Consultar\n0:Cancelar", 64); break;
    case PIX_CANCELA: copia(p->MsgOp1, "Confirma cancelamento do PIX?", 64); break;
    default: copia(p->MsgOp1, Status == 0 ? "TRANSACAO OK" : "TRANSACAO NAO EFETUADA", 64); break;
    }
    if (Status == LE_CARTAO || Status == LE_SENHA) mostra(p->MsgCl1);
    return 0;
}

int ScopeResumeParam(int CodTipoColeta, const char *Dados, short DadosParam, int Acao)
{
    char tecla[64];
    (void)DadosParam;
    (void)CodTipoColeta; /* the program resumes the PIX cancellation under the state it asked before */
    if (!servico) return 65028;
    if (Acao == 2 || Acao == 3) { estado = CANCELADA; return 0; }
    if (Acao == 1) return 0; /* voltar: the same question again */
    switch (estado) {
    case LE_CARTAO:
        if (!le_teclado(tecla, sizeof tecla) || !tecla[0]) { /* an empty line is no card either */
            if (++espera > 240) estado = 83; /* no card in about two minutes: time-out */
            return 0;
        }
        copia(cartao, tecla, sizeof cartao);
        estado = servico == CREDITO ? A_VISTA : LE_SENHA;
        break;
    case LE_SENHA: estado = EM_ANDAMENTO; apos = 1; break;
    case A_VISTA:
        if (Dados && Dados[0] == '0') estado = PARCELAS;
        else { estado = EM_ANDAMENTO; apos = 1; }
        break;
    case PARCELAS:
        parcelas = Dados && atoi(Dados) > 0 ? atoi(Dados) : 1;
        estado = EM_ANDAMENTO; apos = 1;
        break;
    case NSU_ORIGINAL: copia(cartao, Dados, sizeof cartao); estado = EM_ANDAMENTO; apos = 1; break;
    case IMPRIME: estado = 0; break;
    case PIX_VALOR:
        valor = centavos(Dados);
        estado = valor > 0 && valor <= LIMITE_CENTAVOS ? PIX_CARTEIRA : 65317;
        break;
    case PIX_CARTEIRA: {
        if (!carteira) return 65296;
        trn_t *t = nova(PIX, valor, "PIX");
        if (!t) return 65302;
        grava();
        atual = cupom = t - trn;
        estado = PIX_QRCODE;
        break;
    }
    case PIX_QRCODE: estado = PIX_AGUARDA; break;
    case PIX_AGUARDA:
        if (Dados && Dados[0] == '0') { estado = PIX_CANCELA; break; }
        if (pago() == valor) { estado = IMPRIME; break; }
        /* fall through: not paid, or another amount */
    case PIX_CANCELA:
        carrega();
        if (atual >= 0 && atual < ntrn) { trn[atual].st = 'D'; grava(); }
        estado = estado == PIX_CANCELA ? CANCELADA : PIX_RECUSADO;
        break;
    default: return 65319;
    }
    return 0;
}

/* 9: the transaction of the running service; 0: the last one finished. */
int ScopeObtemHandle(int Desloc)
{
    int i = Desloc == 9 ? atual : cupom;
    if (i < 0) return 65029;
    return HANDLE_BASE + i;
}

static void campo(char *buf, const char *v, char sep) { size_t l = strlen(buf); snprintf(buf + l, 128 - l, "%s%c", v, sep); }

/* Masc (bits of the first group) selects the fields, each followed by the separator; the other groups are empty here. */
int ScopeObtemCampoExt3(int Handle, int Masc, int Masc2, int Masc3, int Masc4, char Sep, char *Buffer)
{
    char v[64];
    int i = Handle - HANDLE_BASE;
    (void)Masc2; (void)Masc3;
    if (!Buffer) return 64006;
    Buffer[0] = 0;
    carrega();
    if (i < 0 || i >= ntrn) return 65293;
    trn_t *t = &trn[i];
    for (unsigned bit = 1; bit; bit <<= 1) {
        if (!(Masc & bit)) continue;
        v[0] = 0;
        switch (bit) {
        case 0x1: copia(v, t->cartao, sizeof v); break;
        case 0x2: snprintf(v, sizeof v, "%ld", t->centavos); break;
        case 0x4: case 0x4000: snprintf(v, sizeof v, "%06ld", t->nsu); break;
        case 0x8: copia(v, t->hora, sizeof v); break;
        case 0x10: case 0x40: copia(v, t->data, sizeof v); break;
        case 0x100: snprintf(v, sizeof v, "%06ld", t->aut); break;
        case 0x1000: snprintf(v, sizeof v, "%d", t->parc); break;
        case 0x40000: copia(v, codbandeira(t->cartao), sizeof v); break;
        case 0x80000: snprintf(v, sizeof v, "%d", t->serv); break;
        case 0x200000: snprintf(v, sizeof v, "%06ld", t->orig ? t->orig : t->nsu); break;
        case 0x400000: copia(v, "00005", sizeof v); break;
        case 0x800000: copia(v, bandeira(t->cartao), sizeof v); break;
        case 0x1000000: copia(v, "REDE SCOPE", sizeof v); break;
        }
        campo(Buffer, v, Sep);
    }
    if (Masc4 & 0x20) { /* the PIX QR code (copy and paste) */
        snprintf(v, sizeof v, "00020101PIX%s%s%06ld%010ld", empresa, pos, t->nsu, t->centavos);
        campo(Buffer, v, Sep);
    }
    if (Masc4 & 0x4000) { snprintf(v, sizeof v, "%06ld", t->aut); campo(Buffer, v, Sep); }
    return 0;
}

int ScopeObtemCampoExt(int Handle, int Masc, int Masc2, char Sep, char *Buffer) { return ScopeObtemCampoExt3(Handle, Masc, Masc2, 0, 0, Sep, Buffer); }
int ScopeObtemCampoExt2(int Handle, int Masc, int Masc2, int Masc3, char Sep, char *Buffer) { return ScopeObtemCampoExt3(Handle, Masc, Masc2, Masc3, 0, Sep, Buffer); }

/* Receipts of the service just run: customer and shop copies (a reprint gives the last finished transaction). */
int ScopeGetCupomEx(int CabecLen, char *Cabec, int ClienteLen, char *Cliente, int LojaLen, char *Loja, int ReduzLen, char *Reduz,
                    unsigned char *NroLinhasReduz)
{
    char via[1024];
    if (cupom < 0 || cupom >= ntrn) return 65297;
    trn_t *t = &trn[cupom];
    const char *titulo = t->serv == CANCELAMENTO ? "CANCELAMENTO" : t->serv == DEBITO ? "COMPRA DEBITO" : t->serv == PIX ? "PAGAMENTO PIX" : "COMPRA CREDITO";
    size_t l = strlen(t->cartao);
    snprintf(via, sizeof via, "%s%s\nEMPRESA %s FILIAL %s POS %s\n%s ************%s\nVALOR: %ld,%02ld%s\nNSU: %06ld  AUT: %06ld\nDATA: %.2s/%.2s %.2s:%.2s\n",
             servico == REIMPRESSAO ? "REIMPRESSAO\n" : "", titulo, empresa, filial, pos, bandeira(t->cartao), l > 4 ? t->cartao + l - 4 : t->cartao,
             t->centavos / 100, t->centavos % 100, t->parc > 1 ? " PARCELADO" : "", t->nsu, t->aut, t->data + 2, t->data, t->hora, t->hora + 2);
    if (Cabec && CabecLen > 0) snprintf(Cabec, CabecLen, "SCOPE TEF");
    if (Cliente && ClienteLen > 0) snprintf(Cliente, ClienteLen, "VIA CLIENTE\n%s", via);
    if (Loja && LojaLen > 0) snprintf(Loja, LojaLen, servico == REIMPRESSAO ? "%s" : "VIA ESTABELECIMENTO\n%s", servico == REIMPRESSAO ? "" : via);
    if (Reduz && ReduzLen > 0) Reduz[0] = 0;
    if (NroLinhasReduz) *NroLinhasReduz = 0;
    return 0;
}

/* Pinpad: Scope shares it (not exclusive) on port 1; the display goes to pinpad-display.txt. */
int ScopeConsultaPP(unsigned char *Configurado, unsigned char *UsoExclusivoScope, unsigned char *Porta)
{
    if (!aberto) return 65025;
    if (Configurado) *Configurado = 1;
    if (UsoExclusivoScope) *UsoExclusivoScope = 0;
    if (Porta) *Porta = 1;
    return 0;
}

int ScopePPOpenSecure(int TipoCanal, const char *Porta) { (void)TipoCanal; return centavos(Porta) ? 0 : 31; }
int ScopePPClose(const char *Mensagem) { mostra(Mensagem); return 0; }
int ScopePPDisplay(const char *Mensagem) { mostra(Mensagem); return 0; }
int ScopePPDisplayEx(const char *Mensagem) { mostra(Mensagem); return 0; }

/* Images on the pinpad (the PIX QR code): the file must exist where the program says. */
typedef struct { int version; char FileNamePP[9]; unsigned char FileType; char FileName[257]; char FilePath[321]; } info_arquivo_t;

int ScopePPMMFileLoad(info_arquivo_t *Info)
{
    char caminho[600];
    if (!Info) return 64001;
    snprintf(caminho, sizeof caminho, "%s/%s", Info->FilePath, Info->FileName);
    FILE *f = fopen(caminho, "rb");
    if (!f) return 64005;
    fclose(f);
    return 0;
}

int ScopePPMMDisplayImage(const char *FileNamePP)
{
    char msg[64];
    snprintf(msg, sizeof msg, "IMAGEM %s", FileNamePP ? FileNamePP : "");
    mostra(msg);
    return 0;
}

int ScopePPMMFileDelete(const char *FileNamePP) { (void)FileNamePP; return 0; }
