-- Local PDV database (PostgreSQL). Table = class name, column = property (clsDBConexao);
-- primary keys match the [Key] sets of ClassesBD. Safe to load again.

CREATE TABLE IF NOT EXISTS prc_filial (
    cd_emp             integer NOT NULL,
    cd_filial          integer NOT NULL,
    rz_filial          varchar(60),
    nm_fant            varchar(60),
    cgc                varchar(18),
    insc_est           varchar(20),
    insc_muni          varchar(20),
    end_filial         varchar(60),
    numero             varchar(10),
    complemento        varchar(60),
    bairro             varchar(40),
    cep                varchar(9),
    cd_cid             integer,
    tel                varchar(20),
    email              varchar(100),
    cnae               varchar(10),
    flag_micro_empresa integer,
    cd_regime_trib_sn  integer,
    aliq_icms          numeric(5,2),
    PRIMARY KEY (cd_emp, cd_filial)
);

CREATE TABLE IF NOT EXISTS pdv_cx (
    cd_cx                             integer NOT NULL,
    cd_emp                            integer NOT NULL,
    cd_filial                         integer NOT NULL,
    mdl_imp_fc                        integer,
    nm_term                           varchar(20),
    sts_pdv                           integer,
    util_blnc                         integer,
    util_gav                          integer,
    vel_com_blnc                      integer,
    nr_serie_imp                      varchar(40),
    id_term_tef                       varchar(20),
    versao_software_basico            varchar(20),
    data_gravacao_software_basico     date,
    hora_gravacao_software_basico     timestamp,
    nr_propietario_ecf                integer,
    modelo_ecf                        varchar(50),
    tipo_ecf                          varchar(20),
    codigo_nacional_identificacao_ecf varchar(20),
    flag_desconto_iss                 integer,
    letra_mf_adicional                varchar(2),
    alt_sist                          integer,
    ip_caixa                          varchar(30),
    flag_consolidado                  integer,
    tp_conexao_online                 integer,
    manter_conexao_online_ativa       integer,
    host_name                         varchar(50),
    caminho_pasta_input_mfe           varchar(255),
    caminho_pasta_output_mfe          varchar(255),
    cod_ativacao_mfe                  varchar(100),
    signacmfe                         text,
    emissor                           integer,
    pos_qr_beltaro                    varchar(50),
    exibe_qrlinx_tela                 integer,
    flag_nfse                         integer,
    flag_nfce                         integer,
    layout_xml_mfe_sat                varchar(10),
    token_tls_fiserv                  varchar(255),
    PRIMARY KEY (cd_cx, cd_emp, cd_filial)
);

CREATE TABLE IF NOT EXISTS glb_usu (
    cd_usu    integer NOT NULL PRIMARY KEY,
    nm_usu    varchar(60),
    senha     varchar(100),
    sit       integer,
    biometria text
);

CREATE TABLE IF NOT EXISTS glb_usu_filial (
    cd_usu    integer NOT NULL,
    cd_filial integer NOT NULL,
    PRIMARY KEY (cd_usu, cd_filial)
);

-- Parameters (clsParametros / clsParametrosPromo, read by clsParametros.CarregaParametros()).
-- cd_filial = 0: company-wide value; a row of the branch overrides it. nm_parametro = member name.
CREATE TABLE IF NOT EXISTS pdv_parametro (
    cd_emp        integer      NOT NULL,
    cd_filial     integer      NOT NULL DEFAULT 0,
    nm_parametro  varchar(100) NOT NULL,
    vl_parametro  text,
    PRIMARY KEY (cd_emp, cd_filial, nm_parametro)
);

-- Operator session, sale and receipt records (PersistenciaDB/MovimentoCaixa.cs, Venda pieces).
CREATE TABLE IF NOT EXISTS pdv_mov_diario_operador (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_mov                           bigint NOT NULL,
    dt_mov                           date,
    st_mov                           integer NOT NULL,
    cd_oper                          bigint,
    vl_abert                         numeric(15,4),
    flag_consolidado                 integer,
    cd_oper_fecha                    numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_mov, st_mov)
);

CREATE TABLE IF NOT EXISTS est_nfce_nr (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_nf_serie                      text NOT NULL,
    cd_nf                            bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_nf_serie)
);

CREATE TABLE IF NOT EXISTS pdv_consld_vd (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    dt_mov                           date,
    nr_cupom_ini                     numeric(15,4),
    nr_cupom_fim                     numeric(15,4),
    vlr_vd_liq                       numeric(15,4),
    cd_usu                           bigint,
    dt_cad                           date,
    flag_consolidado                 integer,
    vl_receb                         numeric(15,4),
    vl_serv                          numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx)
);

CREATE TABLE IF NOT EXISTS pdv_vd (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_cli                           bigint,
    cd_cx                            integer,
    cd_nf                            bigint,
    cd_usu                           bigint,
    dt_vd                            date,
    hr_vd                            timestamp,
    nr_orc                           bigint,
    st_vd                            integer,
    vlr_cartao                       numeric(15,4),
    vlr_chqs                         numeric(15,4),
    vlr_conv                         numeric(15,4),
    vlr_desc                         numeric(15,4),
    vlr_desc_itens                   numeric(15,4),
    vlr_dinh                         numeric(15,4),
    vlr_dup                          numeric(15,4),
    vlr_liq_vd                       numeric(15,4),
    vlr_tickets                      numeric(15,4),
    vlr_tot_prod                     numeric(15,4),
    vlr_vd                           numeric(15,4),
    vlr_frete_tot                    numeric(15,4),
    vlr_cartoes_beltaro              numeric(15,4),
    vlr_opencashback                 numeric(15,4),
    vlr_desc_linxpromo               numeric(15,4),
    vs_pdv                           text,
    vl_chqs_a_vista                  numeric(15,4),
    vl_chqs_a_prz                    numeric(15,4),
    orig_orc                         integer,
    vlr_troco_chq                    numeric(15,4),
    nsu_conv_ext                     bigint,
    nr_cartao_marka                  text,
    tipo                             integer,
    alt_recbto                       integer,
    cd_usu_cancel                    bigint,
    vd_troca_fidel                   integer,
    nr_ped_televd                    bigint,
    tipo_prazo_pgto                  integer,
    sts_orc_pend_televd              integer,
    nr_cartao_pbm                    text,
    cd_conv                          bigint,
    nm_cli                           text,
    cgc_cpf                          text,
    end_cli                          text,
    resp_imp_dados_consumidor        integer,
    vlr_troco                        numeric(15,4),
    cont_cupom_fisc                  bigint,
    flag_consolidado                 integer,
    cd_frm_pgto                      integer,
    qt_parc_cred                     integer,
    qt_parc_conv                     integer,
    vlr_ncc                          numeric(15,4),
    perc_rec_conv                    numeric(15,4),
    tp_perc_rec_conv                 integer,
    nm_comprador                     text,
    dados_adicionais                 text,
    cd_mov                           bigint,
    vlr_recarga_cel                  numeric(15,4),
    nr_cel_recarga                   text,
    st_canc_paf                      integer,
    nr_serie_imp                     text,
    alt_sist                         integer,
    reg_alterado                     integer,
    qtd_dias_prorrog                 integer,
    flag_conv_lib_senha              integer,
    vs_pdv_rc                        text,
    nm_oper_cel                      text,
    vlr_conv_pbm                     numeric(15,4),
    dt_cad                           date,
    tipo_pbm                         integer,
    cd_oper_cel                      text,
    vlr_imposto                      numeric(15,4),
    tx_med_imposto                   numeric(15,4),
    cd_mt_cancel                     integer,
    homolog_nfce                     integer,
    cd_cli_dep                       bigint,
    flag_nfce                        integer,
    cd_nf_serie                      text,
    url_danfe_nfce                   text,
    inf_cpl_nfce                     text,
    vlr_desc_promo                   numeric(15,4),
    vlr_imposto_uf                   numeric(15,4),
    vlr_imposto_mun                  numeric(15,4),
    nr_autorizacao_marka             text,
    envio_marka                      integer,
    nr_ecf                           bigint,
    nr_autorizacao_cel               text,
    cd_projeto_pbm                   text,
    vlr_pbm_pgto_a_vista             numeric(15,4),
    vlr_pbm_pgto_cartao              numeric(15,4),
    tp_pbm_pgto                      integer,
    tp_emis                          integer,
    chv_nfce                         text,
    st_imp                           integer,
    cd_cli_pbm                       bigint,
    nr_tel_cupom                     text,
    qtde_pontos_fidel_externo        numeric(15,4),
    pend_conf_fidelize               integer,
    nr_mfe                           bigint,
    regime_tributario                integer,
    nr_cartao_api                    text,
    tp_vd_api                        integer,
    nsu_vnd                          text,
    tipo_desconto_beltaro_promo      integer,
    mapversion_linxpromo             integer,
    flag_somente_desc_contrato       integer,
    flag_solic_crm                   integer,
    cd_ctr_glb_tp_fidel_linxpromo    bigint,
    qtde_mes_lanc_futuro             integer,
    flag_vlr_icms_desonerado_desconto integer,
    nr_autorizacao                   text,
    user_id_crm_bonus                text,
    bonus_ids_crm_bonus              text,
    bonus_id_retorno_crm_bonus       text,
    sale_id_crm_bonus                text,
    id_campanha_crm_bonus            bigint,
    utilizou_pin_master              integer,
    crm_bonus_oriundo_orc            integer,
    id_cancel_crm_bonus              bigint,
    obs_isencao_icms_farm_popular    text,
    tipo_frete                       integer,
    uid_plataforma_beltaro           text,
    partner_promotion_id             text,
    utiliza_desc_propz_orc           integer,
    venda_dotz                       boolean,
    senha_servidor_consignet         text,
    nr_contrato_consignet            text,
    folha_desconto_consignet         text,
    consignet_venda_sem_comunicacao  text,
    cd_parceiro                      integer,
    cpf_cliente_parceiro             text,
    nome_cliente_parceiro            text,
    vlr_efet_icms                    numeric(15,4),
    vlr_base_calc_efet               numeric(15,4),
    protocolo_merck                  text,
    validade_merck                   timestamp,
    dt_hr_emi_orc                    timestamp,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_it (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_it                            integer NOT NULL,
    cd_prod                          bigint,
    cd_vend                          bigint,
    qt_est_ant                       numeric(15,4),
    qt_it                            numeric(15,4),
    st_it                            integer,
    tx_desc                          numeric(15,4),
    vlr_custo                        numeric(15,4),
    vlr_desc_tot_rat                 numeric(15,4),
    vlr_conv_prazo_rat               numeric(15,4),
    vlr_it                           numeric(15,4),
    vlr_tot_it                       numeric(15,4),
    cd_trib_fc                       text,
    tx_icms_it                       numeric(15,4),
    tx_red_it                        numeric(15,4),
    cd_medico_rec                    bigint,
    vlr_avista_pbm                   numeric(15,4),
    vlr_reembol_pbm                  numeric(15,4),
    vlr_conv_pbm                     numeric(15,4),
    cnpj_conv                        text,
    qtde_ponto_fidel                 numeric(15,4),
    envio_fidel                      integer,
    tipo_desconto                    integer,
    vd_operador                      integer,
    qt_aut_pbm                       numeric(15,4),
    perc_desc_verba                  numeric(15,4),
    cd_vend_verba                    bigint,
    vlr_desc_verba                   numeric(15,4),
    libera_vd_conv                   integer,
    cd_totalizador_parcial           integer,
    alt_sist                         integer,
    reg_alterado                     integer,
    cd_usu_cancel                    bigint,
    nr_protocolo_manipulado          text,
    tipo_imposto                     integer,
    vlr_imposto_it                   numeric(15,4),
    tx_imposto_it                    numeric(15,4),
    vlr_pmz                          numeric(15,4),
    perc_aplic                       numeric(15,4),
    vlr_liq_it                       numeric(15,4),
    cd_barras                        text,
    vlr_desc_it                      numeric(15,4),
    tipo_desconto_beltaro_promo      integer,
    flag_direto_caixa                integer,
    vlr_imposto_uf_it                numeric(15,4),
    tx_imposto_uf_it                 numeric(15,4),
    dt_receita                       timestamp,
    id_crm_cro                       integer,
    crm_cro                          integer,
    uf_crm_cro                       text,
    tp_prod_pbm                      integer,
    qt_receita_pbm                   numeric(15,4),
    cd_usu_libera_pos_pbm            bigint,
    valor_desconto_pos_pbm           numeric(15,4),
    cd_prod_kit                      numeric(15,4),
    cd_seq_kit                       numeric(15,4),
    qt_it_kit                        numeric(15,4),
    ref_prod_pbm                     integer,
    vlr_unit_pbm                     numeric(15,4),
    nr_autorizacao_pbm               text,
    nr_receita                       integer,
    cd_receita                       integer,
    tp_capt_receita                  integer,
    nm_comprador_receita             text,
    idade_receita                    integer,
    nm_paciente_receita              text,
    tipo_receita                     integer,
    vlr_frete_rat                    numeric(15,4),
    cd_cid_receita                   integer,
    uf_receita                       text,
    nr_doc_cli_receita               text,
    tp_doc_cli_receita               integer,
    dependente                       integer,
    flag_pre_vencidos                integer,
    ds_prod_vd                       text,
    qtde_pontos_fidel_adicional      numeric(15,4),
    cd_tbl_desc                      integer,
    vl_desc_oferta                   numeric(15,4),
    tp_tbl_desc                      integer,
    perc_fcp                         numeric(15,4),
    perc_fecop_st                    numeric(15,4),
    perc_fecop_ret                   numeric(15,4),
    perc_icms                        numeric(15,4),
    perc_icms_subst                  numeric(15,4),
    perc_red_base_calc               numeric(15,4),
    perc_red_base_calc_efet          numeric(15,4),
    perc_icms_efet                   numeric(15,4),
    perc_icms_ret                    numeric(15,4),
    perc_st                          numeric(15,4),
    cd_benef                         text,
    vlr_icms_desonerado_it           numeric(15,4),
    motivo_desonerado_icms           integer,
    icms_desonerado                  integer,
    origem_produto                   integer,
    nr_cest                          integer,
    cfop                             integer,
    vlr_fecop                        numeric(15,4),
    vlr_fecop_st                     numeric(15,4),
    vlr_fecop_ret                    numeric(15,4),
    vlr_base_calc                    numeric(15,4),
    vlr_icms                         numeric(15,4),
    vlr_base_subst                   numeric(15,4),
    vlr_isento                       numeric(15,4),
    vlr_outras                       numeric(15,4),
    vlr_icms_subst                   numeric(15,4),
    vlr_base_calc_efet               numeric(15,4),
    vlr_icms_efet                    numeric(15,4),
    vlr_base_calc_ret                numeric(15,4),
    vlr_icms_ret                     numeric(15,4),
    ncm_prod                         text,
    perc_desc_min                    numeric(15,4),
    perc_desc_max                    numeric(15,4),
    ds_un_med                        text,
    vlr_base_calc_pis                numeric(15,4),
    vlr_base_calc_cofins             numeric(15,4),
    cd_vend_lib                      bigint,
    tx_icms_desonerado_it            numeric(15,4),
    tipo_pbm                         bigint,
    cnpj_projeto_pbm                 text,
    prot_icms_st                     bigint,
    cst_pis                          integer,
    perc_aliq_pis                    numeric(15,4),
    vlr_base_pis                     numeric(15,4),
    vlr_pis                          numeric(15,4),
    cst_cofins                       integer,
    perc_aliq_cofins                 numeric(15,4),
    vlr_base_cofins                  numeric(15,4),
    vlr_cofins                       numeric(15,4),
    bonus_used_crm_bonus             text,
    vlr_desc_crm_bonus_sku           numeric(15,4),
    vlr_desc_crm_bonus_default       numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_it)
);

CREATE TABLE IF NOT EXISTS pdv_vd_it_lote (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_it                            integer,
    cd_lote                          bigint NOT NULL,
    qtde_lote                        numeric(15,4) NOT NULL,
    dt_fabr                          timestamp,
    dt_valid                         timestamp,
    nr_lote                          text,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_lote, qtde_lote)
);

CREATE TABLE IF NOT EXISTS pdv_vd_glb_procd_outr_lib (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_outr_procd                    integer,
    cd_usu                           bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_comprovantes_armazenados (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_vd                            integer NOT NULL,
    comprovante_arm                  text[],
    tp_comp                          integer,
    sts_imp                          integer,
    dt_cad                           date,
    dt_vd                            date,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    dt_cupom                         date,
    nr_coo                           bigint,
    tp_cupom_nao_fiscal              integer,
    st_cupom                         integer,
    vlr_to_cupom                     numeric(15,4),
    vlr_dinh                         numeric(15,4),
    vlr_chqs                         numeric(15,4),
    vlr_cartao                       numeric(15,4),
    vlr_chqs_a_vista                 numeric(15,4),
    vlr_chqs_a_prz                   numeric(15,4),
    cd_usu                           bigint,
    vlr_desc                         numeric(15,4),
    vlr_acresc                       numeric(15,4),
    cont_cupom_fisc                  integer,
    cont_geral_n_fisc                integer,
    flag_consolidado                 integer,
    cd_mov                           bigint,
    vlr_recarga_cel                  numeric(15,4),
    nr_cel_recarga                   text,
    vs_pdv                           text,
    nr_serie_imp                     text,
    alt_sist                         integer,
    reg_alterado                     integer,
    hr_cupom                         timestamp,
    vs_pdv_rc                        text,
    hash_protocolo                   text,
    nm_oper_cel                      text,
    nr_autorizacao_cel               text,
    dt_cad                           date,
    cd_oper_cel                      text,
    st_pend_estorno                  integer,
    flag_nfce                        integer,
    cd_cli                           bigint,
    cd_mt_sangria                    integer,
    obs_cupom                        text,
    cd_vd_doacao                     bigint,
    vlr_troco                        numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);

-- Card, QR wallet and agreement payments of a sale (ClassesBD/PDV_VD_TEF, PDV_NSU_QR_BELTARO,
-- PDV_VD_NORTADEX), delivery address, RPS links, till NFC-e settings and head-office servers.
CREATE TABLE IF NOT EXISTS pdv_vd_tef (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_trn_tef                       bigint NOT NULL,
    cd_cx                            integer,
    cd_adm_cartao                    bigint,
    nr_autorizacao                   text,
    cod_rede                         integer,
    cod_modalidade                   text,
    cod_bandeira                     integer,
    ds_bandeira                      text,
    vl_cartao                        numeric(15,4),
    nsu_tef                          bigint,
    nsu_autr_ecom                    text,
    vl_saque_cartao                  numeric(15,4),
    trn_pos                          integer,
    gerenciador_tef                  integer,
    qt_parc                          integer,
    nr_comprovante                   text,
    nr_estabelecimento               text,
    tipo_transacao                   integer,
    st_transacao                     integer,
    retorno_tef                      integer,
    sts_imp_comp                     integer,
    obs                              text,
    nr_controle_transacao            text,
    dt_transacao                     text,
    hr_transacao                     text,
    id_terminal_pos                  integer,
    idpgto_mfe                       integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_trn_tef)
);

CREATE TABLE IF NOT EXISTS pdv_nsu_qr_beltaro (
    cd_ctr                           bigint NOT NULL PRIMARY KEY,
    id_pos                           text,
    cd_cx                            integer,
    cd_vd                            bigint,
    nr_coo                           bigint,
    tp_cupom                         integer,
    st_pagamento                     integer,
    vlr_qr_beltaro                   numeric(15,4),
    numberext                        text,
    id_payment                       text,
    id_order                         text,
    id_transaction                   text,
    qr_code                          text,
    rg_dinamico_qr_beltaro           text,
    cnpj                             text,
    nome_carteira                    text,
    payment_method                   text,
    id_end_to_ends                   text,
    report                           text
);

CREATE TABLE IF NOT EXISTS pdv_vd_nortadex (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    id_empresa                       integer,
    nr_cartao                        text,
    cpf_cgc                          text,
    nr_transacao                     text,
    vlr_aut                          numeric(15,4),
    prog_desc                        integer,
    pede_senha                       integer,
    cd_frm_pgto                      integer,
    vlr_pgto                         numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_endereco (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_cx                            integer,
    end_cli                          text,
    nr_nro                           integer,
    complemento                      text,
    bairro                           text,
    cd_municipio_ibge                integer,
    ds_cid                           text,
    uf                               varchar(2),
    cep                              integer,
    cd_pais                          integer,
    ds_pais                          text,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_it_est_rps (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            integer NOT NULL,
    cd_it                            integer NOT NULL,
    id                               bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_it)
);

CREATE TABLE IF NOT EXISTS pdv_cx_nfce (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    csc_token                        text,
    id_token                         text,
    serial_cert                      text,
    pin_cert                         text,
    ativacao_sat                     text,
    fabricante_sat                   integer,
    sign_sat                         text,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx)
);

CREATE TABLE IF NOT EXISTS pdv_cx_nfce_certificado (
    cd_filial                        integer NOT NULL PRIMARY KEY,
    arq_certificado                  bytea,
    pintoken                         text,
    serie                            text,
    id_token                         text,
    csc_token                        text
);

-- Head-office quote and tele-sales servers of the branch (WS/clsOrcSVR.cs, WS/clsTeleSRV.cs).
CREATE TABLE IF NOT EXISTS prc_filial_srv_orc (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_srv                           integer NOT NULL,
    srv                              text,
    offline                          integer,
    tp_conexao                       integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_srv)
);

CREATE TABLE IF NOT EXISTS prc_filial_srv_tele (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_srv                           integer NOT NULL,
    srv                              text,
    offline                          integer,
    tp_conexao                       integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_srv)
);

-- Vendas: pagamentos, orçamentos, numeração e cadastros que a venda lê.
CREATE TABLE IF NOT EXISTS pdv_vd_pesq_atend (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_resp                          integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_orc (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_orc                           bigint NOT NULL,
    tp_orc_entg                      integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_orc)
);

CREATE TABLE IF NOT EXISTS pdv_cx_est_nf_serie (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_nf_serie                      text NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_nf_ini                        integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_nf_serie)
);

CREATE TABLE IF NOT EXISTS est_nfce_env (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_nf                            bigint NOT NULL,
    cd_nf_serie                      text NOT NULL,
    chv_nfce                         text,
    aut_nfce                         text,
    sts_pend                         integer,
    xml_nfce                         text,
    ds_motivo                        text,
    flag_consolidado                 integer,
    dt_cad                           timestamp,
    PRIMARY KEY (cd_emp, cd_filial, cd_nf, cd_nf_serie)
);

-- Payments of a televendas order (est_orc.cd_orc = pdv_vd.nr_orc); cd_moeda = enumTpFormaPgto.
CREATE TABLE IF NOT EXISTS est_orc_pag (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint NOT NULL,
    cd_moeda                         integer NOT NULL,
    vlr_pagto                        numeric(15,4),
    qtde_parc                        integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_moeda)
);

CREATE TABLE IF NOT EXISTS est_orc_pag_cartao (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc_pag                       bigint NOT NULL,
    cd_orc                           bigint,
    cd_orc_tele                      bigint,
    vlr_pag                          numeric(15,4),
    ds_tipo_pgto                     text,
    avista                           integer,
    nr_cartao                        text,
    cd_seguranca                     text,
    validade                         text,
    nr_autorizacao                   text,
    ds_tipo_cartao                   text,
    cpf                              text,
    crypto_gestao                    integer,
    PRIMARY KEY (cd_orc_pag)
);

-- Card paid on the delivery POS for a televendas order.
CREATE TABLE IF NOT EXISTS est_orc_pag_pos (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint NOT NULL,
    cd_ctr                           integer NOT NULL,
    vlr_pag                          numeric(15,4),
    qtde_parc                        integer,
    cd_ctr_adm_cartao_gestao_por_parcela bigint,
    nr_autorizacao                   text,
    nsu                              text,
    bandeira                         text,
    nsu_autr_ecom                    text,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_ctr)
);

-- Pix paid for a televendas order.
CREATE TABLE IF NOT EXISTS est_orc_pag_pix (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint NOT NULL,
    cd_ctr                           integer NOT NULL,
    vlr_pag                          numeric(15,4),
    nr_transacao                     text,
    cnpj_adquirente                  text,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_ctr)
);

-- V3 (Venda.Integracoes): BINs de cartão do orçamento (Plataforma Beltaro), lidos por GetBinsPlataformaBeltaroOrc.
CREATE TABLE IF NOT EXISTS est_orc_beltaro_integracao_bins (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint NOT NULL,
    cod_bin                          varchar(6) NOT NULL,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cod_bin)
);

-- Entities that receive donations (frmDoacao lists them; Doacao.EmiteRelatorioDoacao prints msg_imp_cupom_entid).
CREATE TABLE IF NOT EXISTS est_entidade_doacao (
    cd_emp                           integer NOT NULL,
    cd_entid                         bigint NOT NULL,
    nm_entid                         varchar(60),
    msg_imp_cupom_entid              text,
    PRIMARY KEY (cd_emp, cd_entid)
);

-- Loyalty shopping vouchers of a customer (frmRecebtoValeCompras); a voucher is used once it is
-- linked to a sale in pdv_vd_rc_cli_fideli_vale_compra.
CREATE TABLE IF NOT EXISTS rc_cli_fideli_vale_compra (
    cd_emp                           integer NOT NULL,
    cd_ctr_vale_cp                   bigint NOT NULL,
    cd_cli                           bigint NOT NULL,
    nr_autorizador                   varchar(20),
    vlr_vale_cp                      numeric(15,4),
    PRIMARY KEY (cd_emp, cd_ctr_vale_cp)
);

-- Store-credit instalments of a sale (frmRecbtoCrediario; Cartoes confirms sts_lanc_cred).
CREATE TABLE IF NOT EXISTS pdv_vd_cred (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    dt_parc                          timestamp NOT NULL,
    vl_parc                          numeric(15,4),
    nr_fatura                        varchar(30),
    cgc_cpf                          varchar(18),
    cd_parc                          bigint,
    sts_lanc_cred                    integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, dt_parc)
);

-- Cheques of a non-fiscal receipt (frmRecbtoCheque). The class keys it without nr_ord.
CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_chqs (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    nr_ord                           integer,
    nr_chq                           varchar(10),
    sr_chq                           varchar(5),
    ano_chq                          varchar(4),
    vlr_chq                          numeric(15,4),
    dt_vencto                        timestamp,
    cd_bc_chq                        integer,
    ag_chq                           varchar(6),
    cpf_cgc_emi                      varchar(18),
    nm_emi                           varchar(60),
    fone_emi                         varchar(20),
    nr_cnt_chq                       varchar(15),
    aut_chq                          varchar(20),
    comp_chq                         varchar(5),
    c1_chq                           integer,
    c2_chq                           integer,
    cmc7_chq                         varchar(40),
    mes_ano_cnt_chq                  varchar(10),
    flag_consolidado                 integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);

CREATE TABLE IF NOT EXISTS est_forma_pgto (
    cd_emp                           integer NOT NULL,
    cd_frm_pgto                      integer NOT NULL,
    ds_frm_pgto                      text,
    flag_desc_balcao                 integer,
    PRIMARY KEY (cd_emp, cd_frm_pgto)
);

CREATE TABLE IF NOT EXISTS est_forma_pgto_moeda (
    cd_emp                           integer NOT NULL,
    cd_frm_pgto                      integer NOT NULL,
    cd_tp_moeda                      integer NOT NULL,
    PRIMARY KEY (cd_emp, cd_frm_pgto, cd_tp_moeda)
);

CREATE TABLE IF NOT EXISTS pdv_vd_chqs (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    nr_ord                           bigint NOT NULL,
    nr_chq                           text,
    sr_chq                           varchar(1),
    ano_chq                          varchar(4),
    vl_chq                           numeric(15,4),
    dt_emi                           timestamp,
    dt_vencto                        timestamp,
    cd_bc_chq                        integer,
    ag_chq                           varchar(10),
    cpf_cgc_emi                      varchar(16),
    nm_emi                           varchar(60),
    fone_emi                         varchar(20),
    nr_cnt_chq                       text,
    vinc                             integer,
    aut_chq                          varchar(50),
    comp_chq                         varchar(3),
    c1_chq                           integer,
    c2_chq                           integer,
    cmc7_chq                         varchar(50),
    mes_ano_cnt_chq                  varchar(7),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, nr_ord)
);

CREATE TABLE IF NOT EXISTS pdv_vd_ncc (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_ctr_ncc                       numeric(15,0) NOT NULL,
    vlr_ncc                          numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_ctr_ncc)
);

CREATE TABLE IF NOT EXISTS pdv_vd_rc_cli_fideli_vale_compra (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_ctr_vale_cp                   bigint NOT NULL,
    vlr_vale_cp                      numeric(15,4),
    nr_autorizacao                   varchar(50),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_ctr_vale_cp)
);

CREATE TABLE IF NOT EXISTS rc_adm_cartao (
    cd_emp                           integer NOT NULL,
    cd_adm_cartao                    bigint NOT NULL,
    nm_usual                         text,
    tp_adm                           integer,
    parc                             integer,
    cd_bandeira_tef                  integer,
    PRIMARY KEY (cd_emp, cd_adm_cartao)
);

CREATE TABLE IF NOT EXISTS pos_connect_bandeira (
    cd_bandeira                      integer NOT NULL,
    nome                             text,
    PRIMARY KEY (cd_bandeira)
);

CREATE TABLE IF NOT EXISTS pos_connect_vinculo_bandeira_ixledor (
    cd_bandeira_pos_connect          integer NOT NULL,
    cd_bandeira_ixledor              bigint NOT NULL,
    cd_tipo_operacao_pos_connect     integer NOT NULL,
    PRIMARY KEY (cd_bandeira_pos_connect, cd_bandeira_ixledor, cd_tipo_operacao_pos_connect)
);

CREATE TABLE IF NOT EXISTS rc_cli_conv (
    cd_emp                           integer NOT NULL,
    cd_conv                          bigint NOT NULL,
    cd_cli                           bigint,
    ds_conv                          text,
    tp_conv                          integer,
    flag_imp_compr                   integer,
    PRIMARY KEY (cd_emp, cd_conv)
);

-- Also read (names on receipts); merge with the other lists' fuller definitions.
CREATE TABLE IF NOT EXISTS rc_cli (
    cd_emp                           integer NOT NULL,
    cd_cli                           bigint NOT NULL,
    rz_cli                           text,
    cgc_cpf                          text,
    sts_cli                          integer,
    rot_conv_ext                     text,
    PRIMARY KEY (cd_emp, cd_cli)
);

CREATE TABLE IF NOT EXISTS est_prod (
    cd_emp                           integer NOT NULL,
    cd_prod                          bigint NOT NULL,
    ds_prod                          text,
    ds_usual                         text,
    PRIMARY KEY (cd_emp, cd_prod)
);

CREATE TABLE IF NOT EXISTS pdv_vd_it_dotz (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_it                            integer,
    transactionid                    text,
    dotz                             numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_vd)
);

CREATE TABLE IF NOT EXISTS est_prod_fecop_uf (
    cd_emp                           integer NOT NULL,
    cd_prod                          bigint NOT NULL,
    uf                               varchar(2) NOT NULL,
    perc_fcp                         numeric(15,4),
    PRIMARY KEY (cd_emp, cd_prod, uf)
);
