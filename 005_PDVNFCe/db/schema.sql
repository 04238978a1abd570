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
    nr_tel_cupom                     text DEFAULT '',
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
    cd_it                            integer NOT NULL,
    cd_lote                          bigint NOT NULL,
    qtde_lote                        numeric(15,4) NOT NULL,
    dt_fabr                          timestamp,
    dt_valid                         timestamp,
    nr_lote                          text,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_it, cd_lote)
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
    rot_conv_ext                     integer,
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

-- NF: NFC-e emission (clsNFCe*, Mfe*, PersistenciaDB/Produtos/Imposto.ObtemDadosNota): cities, the
-- customer's address, the till's certificate, the notes sent, cancelled and linked to a sale, the MFE
-- session, and v_nfce (one row per sale item with the tax data the note is built from).
CREATE TABLE IF NOT EXISTS glb_cid (
    cd_cid                           integer NOT NULL PRIMARY KEY,
    ds_cid                           text,
    uf                               varchar(2),
    cd_uf_ibge                       integer,
    cd_municipio_ibge                text
);

ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS nm_fant text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS end_cli text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS bairro text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS complemento text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cep text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cd_cid integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cons_final integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS contribuinte integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS marketplace_id text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cli_marketplace integer;

ALTER TABLE pdv_cx_nfce_certificado ADD COLUMN IF NOT EXISTS ativacao_sat text;
ALTER TABLE pdv_cx_nfce_certificado ADD COLUMN IF NOT EXISTS fabricante_sat integer;
ALTER TABLE pdv_cx_nfce_certificado ADD COLUMN IF NOT EXISTS sign_sat text;

CREATE TABLE IF NOT EXISTS est_prod_cpl (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_prod                          bigint NOT NULL,
    tp_prod                          integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_prod)
);
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS tp_prod integer;

CREATE TABLE IF NOT EXISTS pdv_vd_nfce (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    chv_nfce                         text,
    aut_nfce                         text,
    ds_motivo_contg                  text,
    protinutil_nfce                  text,
    dt_envio                         timestamp,
    cod_stat                         text,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_nfce_sincronismo (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_nf                            bigint,
    cd_serie                         text,
    chv_nfce                         text,
    xml_nfce                         text,
    json_nfce                        text,
    st_sinc                          integer,
    dt_vd                            timestamp,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_vd)
);

CREATE TABLE IF NOT EXISTS est_nfce_canc (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    chv_nfce                         text,
    aut_canc                         text,
    xml_canc                         text,
    ds_motivo                        text,
    tp_canc                          integer,
    flag_consolidado                 integer,
    dt_emis                          timestamp,
    sts_pend                         integer,
    dt_atu                           timestamp,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_cx_mfe (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    ultima_sessao                    integer,
    status_contingencia              text,
    xml_contingencia                 text,
    dt_movimento                     timestamp,
    cd_vd_ini_contingencia           bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx)
);

CREATE OR REPLACE VIEW v_nfce AS
SELECT v.cd_emp, v.cd_filial, v.cd_cx, v.cd_vd, v.nr_ecf, v.dt_vd, v.hr_vd, v.cd_cli,
       COALESCE(NULLIF(v.cgc_cpf, ''), c.cgc_cpf) AS cgc_cpf, COALESCE(NULLIF(v.nm_cli, ''), c.rz_cli) AS nm_cli,
       COALESCE(v.vlr_dinh, 0) AS vlr_dinh, COALESCE(v.vlr_chqs, 0) AS vlr_chqs, COALESCE(v.vlr_cartao, 0) AS vlr_cartao,
       COALESCE(v.vlr_troco, 0) AS vlr_troco,
       COALESCE((SELECT sum(cr.vl_parc) FROM pdv_vd_cred cr WHERE cr.cd_emp = v.cd_emp AND cr.cd_filial = v.cd_filial AND cr.cd_vd = v.cd_vd), 0)::numeric AS vlr_crediario, COALESCE(v.vlr_conv, 0) AS vlr_conv,
       COALESCE(v.vlr_dup, 0) AS vlr_dup, COALESCE(v.vlr_tickets, 0) AS vlr_tickets, COALESCE(v.vlr_ncc, 0) AS vlr_ncc,
       COALESCE(v.vlr_cartoes_beltaro, 0) AS vlr_cartoes_beltaro, COALESCE(v.vlr_conv_pbm, 0) AS vlr_conv_pbm,
       COALESCE(v.vlr_desc, 0) AS vlr_desc, COALESCE(v.vlr_tot_prod, v.vlr_vd, 0) AS vlr_to_bruto_it, COALESCE(v.vlr_vd, 0) AS vlr_to_liq_it,
       COALESCE(v.vlr_liq_vd, 0) AS vlr_to_liq_vd, v.cd_nf_serie, v.tp_emis, v.tipo_pbm, COALESCE(v.vlr_frete_tot, 0) AS vlr_frete_tot,
       COALESCE(v.vlr_imposto, 0) AS vlr_imposto, COALESCE(v.vlr_imposto_uf, 0) AS vlr_imposto_uf, COALESCE(v.vlr_imposto_mun, 0) AS vlr_imposto_mun,
       i.cd_it, i.st_it, i.cd_prod, COALESCE(NULLIF(i.ds_prod_vd, ''), p.ds_prod) AS ds_prod, i.cd_barras AS ean, i.ncm_prod, i.nr_cest,
       COALESCE(i.ds_un_med, 'UN') AS cd_un_vd, i.qt_it, i.vlr_it, i.vlr_tot_it, COALESCE(i.vlr_desc_it, 0) AS vlr_desc_it,
       COALESCE(i.vlr_frete_rat, 0) AS vlr_frete_rat, i.cd_trib_fc, i.tipo_imposto, i.tx_icms_it, i.tx_red_it, i.vlr_liq_it, i.cd_vend,
       0::numeric AS vlr_pmc, 0 AS ctr_pmc, i.cd_benef, i.motivo_desonerado_icms, i.icms_desonerado, i.vlr_icms_desonerado_it,
       COALESCE(i.vlr_desc_tot_rat, 0) AS vlr_desc_tot_rat, 0 AS nr_serv, i.perc_fcp, i.origem_produto, i.cfop, i.perc_fecop_st, i.perc_fecop_ret,
       i.vlr_base_calc, i.vlr_base_calc_pis, i.vlr_base_calc_cofins, i.vlr_icms, i.vlr_base_subst, i.vlr_isento, i.vlr_icms_subst, i.perc_st,
       i.perc_icms, i.perc_icms_subst, i.perc_red_base_calc, i.vlr_fecop, i.vlr_fecop_st, i.vlr_fecop_ret, i.vlr_base_calc_ret, i.vlr_icms_ret,
       i.perc_red_base_calc_efet, i.perc_icms_efet, i.vlr_base_calc_efet, i.vlr_icms_efet, i.vlr_outras,
       n.ativacao_sat AS cod_ativacao_mfe, n.sign_sat AS signacmfe, o.tp_orc_entg,
       NULL::text AS cst_ibs_cbs, NULL::text AS class_trib_ibs_cbs, 0::numeric AS vlr_bc_ibs_cbs, 0::numeric AS vlr_ibs_uf,
       0::numeric AS vlr_ibs_mun, 0::numeric AS vlr_ibs, 0::numeric AS vlr_cbs, 0::numeric AS perc_ibs_uf, 0::numeric AS perc_ibs_mun,
       0::numeric AS perc_cbs, 0::numeric AS perc_ibs_uf_red, 0::numeric AS perc_ibs_uf_red_efet, 0::numeric AS perc_ibs_mun_red,
       0::numeric AS perc_ibs_mun_red_efet, 0::numeric AS perc_cbs_red, 0::numeric AS perc_cbs_red_efet, 0::numeric AS perc_cbs_diferimento,
       0::numeric AS perc_ibs_mun_diferimento, 0::numeric AS perc_ibs_uf_diferimento, 0::numeric AS vlr_cbs_diferimento,
       0::numeric AS vlr_ibs_mun_diferimento, 0::numeric AS vlr_ibs_uf_diferimento
  FROM pdv_vd v
 INNER JOIN pdv_vd_it i ON i.cd_emp = v.cd_emp AND i.cd_filial = v.cd_filial AND i.cd_vd = v.cd_vd
  LEFT JOIN est_prod p ON p.cd_emp = i.cd_emp AND p.cd_prod = i.cd_prod
  LEFT JOIN rc_cli c ON c.cd_emp = v.cd_emp AND c.cd_cli = v.cd_cli
  LEFT JOIN pdv_cx_nfce n ON n.cd_emp = v.cd_emp AND n.cd_filial = v.cd_filial AND n.cd_cx = v.cd_cx
  LEFT JOIN (SELECT cd_emp, cd_filial, cd_vd, max(tp_orc_entg) AS tp_orc_entg FROM pdv_vd_orc GROUP BY cd_emp, cd_filial, cd_vd) o
         ON o.cd_emp = v.cd_emp AND o.cd_filial = v.cd_filial AND o.cd_vd = v.cd_vd;

-- FV: payment screen (frmFinalizaVenda reads the PBM credentials on Load)
CREATE TABLE IF NOT EXISTS pbm_credencial (
    cd_emp       integer NOT NULL,
    cd_filial    integer NOT NULL,
    cd_tp_pbm    integer NOT NULL,
    usuario      varchar(100),
    senha        varchar(100),
    url          varchar(300),
    codigo_loja  varchar(50),
    PRIMARY KEY (cd_emp, cd_filial, cd_tp_pbm)
);

-- DB: employees (Usuario.GetNomeOperador takes the operator's name from fp_func; Funcionario joins fp_cargo).
CREATE TABLE IF NOT EXISTS fp_func (
    cd_emp       integer NOT NULL DEFAULT 1,
    cd_fun       bigint  NOT NULL,
    nm_fun       varchar(60),
    pri_nm       varchar(30),
    sts_fun      integer,
    cd_cargo     integer,
    cd_func_usu  bigint,
    PRIMARY KEY (cd_emp, cd_fun)
);

CREATE TABLE IF NOT EXISTS fp_cargo (
    cd_emp    integer NOT NULL,
    cd_cargo  integer NOT NULL,
    ds_cargo  varchar(60),
    tp_cargo  integer,
    PRIMARY KEY (cd_emp, cd_cargo)
);
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS exige_senha_compra integer DEFAULT 0;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS senha varchar(100);
ALTER TABLE pdv_vd_tef ADD COLUMN IF NOT EXISTS vl_total_doacao numeric(15,4);
-- the NFC-e's card payments leave out the administrator type 6 (clsNFCe.AdicionarPagamentoCartao, MFE).
ALTER TABLE pdv_vd_tef ADD COLUMN IF NOT EXISTS tp_adm integer DEFAULT 0;
-- MF-e: what the payment validator (VFP-e) answered for each card row (Mfe.GravarDadosPagamentoMfe, EnvioVpe).
ALTER TABLE pdv_vd_tef ADD COLUMN IF NOT EXISTS codautorizacao_mfe integer, ADD COLUMN IF NOT EXISTS codpagamento_mfe integer,
    ADD COLUMN IF NOT EXISTS pendencia_envio_mfe integer DEFAULT 0, ADD COLUMN IF NOT EXISTS msg_retorno_vpe_mfe text;
-- the card administrator's network (a customer): its CNPJ goes with the note's card payment (Mfe.getCNPJRedeCartao, clsNFCe.ObtemCNPJRedeCartao).
CREATE TABLE IF NOT EXISTS rc_adm_cartao_rc_cli (
    cd_emp         integer NOT NULL,
    cd_adm_cartao  bigint NOT NULL,
    cd_cli         bigint NOT NULL,
    PRIMARY KEY (cd_emp, cd_adm_cartao, cd_cli)
);

-- S: operator session (frmAbrirMovOperador: day opening in pdv_mov_cx, Usuario.AutorizacaoUsuarios' groups).
CREATE TABLE IF NOT EXISTS pdv_mov_cx (
    cd_ctr      numeric(12) NOT NULL,
    cd_cx       integer NOT NULL,
    cd_emp      integer NOT NULL,
    cd_filial   integer NOT NULL,
    cd_usu      bigint,
    cd_usu_mov  numeric(12),
    dt_mov      date,
    hr_mov      timestamp,
    nr_coo      numeric(12),
    tp_mov      integer,
    vl_mov      numeric(15,4),
    PRIMARY KEY (cd_ctr, cd_cx, cd_emp, cd_filial)
);

CREATE TABLE IF NOT EXISTS glb_grp_usu (
    cd_grp   integer NOT NULL PRIMARY KEY,
    nm_grp   varchar(60),
    td_priv  integer
);

CREATE TABLE IF NOT EXISTS glb_usu_grp (
    cd_usu  integer NOT NULL,
    cd_grp  integer NOT NULL,
    PRIMARY KEY (cd_usu, cd_grp)
);

CREATE TABLE IF NOT EXISTS glb_grp_usu_autr (
    cd_grp    integer NOT NULL,
    cd_procd  integer NOT NULL,
    tp_procd  integer NOT NULL,
    PRIMARY KEY (cd_grp, cd_procd, tp_procd)
);

-- NF: the note of a sale as sent (DANFE printing, clsNFCe_emi.EmiteNFCE): v_nfce with the note's
-- row of est_nfce_env (its xml too: the receipts built by clsNFCe.EmiteSAT read it) and the pdv_vd_tef rows the note
-- takes as payments (clsNFCe.AdicionarPagamentoCartao: not undone, st_transacao 2, nor tp_adm 6) split as the note splits
-- them: cards (trn_pos 0, 1, 6) by modality (the first two digits 1, 3 or 9 = debit, as Scope '01' and SiTef '0100'),
-- the QR wallet (trn_pos 4) and the Scope PIX (trn_pos 5); a crediário row (trn_pos 2) prints from vlr_crediario.
-- CRM Bônus reads the sale's partner_promotion_id.
CREATE OR REPLACE VIEW v_nfce_env AS
SELECT n.*, COALESCE(t.vlr_cartao_debito, 0) AS vlr_cartao_debito, COALESCE(t.vlr_cartao_credito, 0) AS vlr_cartao_credito,
       COALESCE(t.vlr_qr_beltaro, 0) AS vlr_qr_beltaro, COALESCE(t.vlr_pix_scope, 0) AS vlr_pix_scope, NULL::numeric AS cd_prod_kit, vd.end_cli,
       vd.inf_cpl_nfce, vd.homolog_nfce, vd.url_danfe_nfce, COALESCE(e.chv_nfce, vd.chv_nfce) AS chv_nfce, e.aut_nfce,
       COALESCE(e.sts_pend, 0) AS sts_pend, e.ds_motivo, COALESCE(e.dt_cad, vd.hr_vd) AS dt_emi,
       vd.partner_promotion_id, e.xml_nfce, vd.nr_mfe
  FROM v_nfce n
 INNER JOIN pdv_vd vd ON vd.cd_emp = n.cd_emp AND vd.cd_filial = n.cd_filial AND vd.cd_vd = n.cd_vd
  LEFT JOIN est_nfce_env e ON e.cd_emp = vd.cd_emp AND e.cd_filial = vd.cd_filial AND e.cd_nf = vd.nr_ecf AND e.cd_nf_serie = vd.cd_nf_serie
  LEFT JOIN (SELECT cd_emp, cd_filial, cd_vd,
                    sum(CASE WHEN trn_pos IN (0, 1, 6) AND ltrim(left(trim(COALESCE(cod_modalidade, '')), 2), '0') IN ('1', '3', '9') THEN vl_cartao END) AS vlr_cartao_debito,
                    sum(CASE WHEN trn_pos IN (0, 1, 6) AND ltrim(left(trim(COALESCE(cod_modalidade, '')), 2), '0') NOT IN ('1', '3', '9') THEN vl_cartao END) AS vlr_cartao_credito,
                    sum(CASE WHEN trn_pos = 4 THEN vl_cartao END) AS vlr_qr_beltaro, sum(CASE WHEN trn_pos = 5 THEN vl_cartao END) AS vlr_pix_scope
               FROM pdv_vd_tef WHERE st_transacao <> 2 AND tp_adm <> 6 GROUP BY cd_emp, cd_filial, cd_vd) t
         ON t.cd_emp = vd.cd_emp AND t.cd_filial = vd.cd_filial AND t.cd_vd = vd.cd_vd;

-- PR: Beltaro Promo (clsDescontosPromo sends each item with its price, maker, merchandise tree and stock).
CREATE TABLE IF NOT EXISTS est_prod_preco (
    cd_emp      integer NOT NULL,
    cd_filial   integer NOT NULL,
    cd_prod     bigint NOT NULL,
    PRIMARY KEY (cd_emp, cd_filial, cd_prod)
);
ALTER TABLE est_prod_preco ADD COLUMN IF NOT EXISTS vlr_tabela numeric(15,4);
ALTER TABLE est_prod_preco ADD COLUMN IF NOT EXISTS vlr_oferta numeric(15,4);
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS cd_fabric integer;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS qt_est numeric(15,4);
CREATE TABLE IF NOT EXISTS est_prod_fabric (
    cd_fabric   integer PRIMARY KEY,
    nm_fabric   text
);
CREATE TABLE IF NOT EXISTS est_prod_est_arv_mercadologica (
    cd_emp                  integer NOT NULL,
    cd_prod                 bigint NOT NULL,
    cd_arv_merc_familia     integer,
    cd_arv_merc_linha       integer,
    cd_arv_merc_categ       integer,
    cd_arv_merc_categ_sub   integer,
    cd_mc                   integer,
    PRIMARY KEY (cd_emp, cd_prod)
);
CREATE TABLE IF NOT EXISTS est_arv_merc_familia (cd_arv_merc_familia integer PRIMARY KEY, ds_arv_merc_familia text);
CREATE TABLE IF NOT EXISTS est_arv_merc_linha (cd_arv_merc_linha integer PRIMARY KEY, ds_arv_merc_linha text);
CREATE TABLE IF NOT EXISTS est_arv_merc_categoria (cd_arv_merc_categ integer PRIMARY KEY, ds_arv_merc_categ text, ds_arv_merc_depto text);
CREATE TABLE IF NOT EXISTS est_arv_merc_categoria_sub (cd_arv_merc_categ_sub integer PRIMARY KEY, ds_arv_merc_categ_sub text);
CREATE TABLE IF NOT EXISTS est_mc (cd_mc integer PRIMARY KEY, ds_mc text);
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS flag_requer_receit integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS nm_fant text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS end_cli text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS dt_cad timestamp;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS email text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS flag_cli_fidel integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS flag_cli_fidel_beltaro_promo integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cd_preco_clas_cliente integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cd_plano_venda integer;
CREATE TABLE IF NOT EXISTS pdv_vd_vouchers (
    cd_emp      integer NOT NULL,
    cd_filial   integer NOT NULL,
    cd_vd       bigint NOT NULL,
    cd_barcode  text NOT NULL,
    qty         integer,
    id          text,
    type        text,
    ativado     integer DEFAULT 0,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_barcode)
);
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS flag_cliente_crediario integer;
CREATE TABLE IF NOT EXISTS glb_parceiro (
    cd_emp       integer NOT NULL,
    cd_parceiro  integer NOT NULL,
    ds_parceiro  text,
    PRIMARY KEY (cd_emp, cd_parceiro)
);

-- NF: notes emitted in offline contingency still waiting for their protocol (clsNFCe.MonitoraContingencia
-- re-sends them); vs_pdv_rc is the version from which the PDV reads this view.
ALTER TABLE est_nfce_env ADD COLUMN IF NOT EXISTS dt_emis_contg timestamp;
ALTER TABLE est_nfce_env ADD COLUMN IF NOT EXISTS dt_atu timestamp;
CREATE OR REPLACE VIEW v_nfce_contingencia AS
SELECT e.cd_emp, e.cd_filial, vd.cd_cx, e.cd_nf, e.chv_nfce, e.aut_nfce, e.sts_pend, e.cd_nf_serie, e.dt_cad,
       vd.tp_emis AS tp_contg, vd.cd_vd, vd.homolog_nfce, e.ds_motivo, '2.0.33.001'::text AS vs_pdv_rc
  FROM est_nfce_env e
 INNER JOIN pdv_vd vd ON vd.cd_emp = e.cd_emp AND vd.cd_filial = e.cd_filial AND vd.nr_ecf = e.cd_nf AND vd.cd_nf_serie = e.cd_nf_serie
 WHERE e.sts_pend = 1 AND COALESCE(e.aut_nfce, '') = '';

-- DB: card transactions of non-fiscal receipts (ClassesBD/PDV_CUPOM_NAO_FISCAL_TEF) and the pending card
-- transactions of the till, sales (tp_cupom 0) and receipts (tp_cupom 1), that Cartoes and QrBeltaroApi
-- confirm or undo at start and at the end of a sale.
CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_tef (
    cd_emp                 integer NOT NULL,
    cd_filial              integer NOT NULL,
    cd_cx                  integer NOT NULL,
    cd_ctr                 bigint  NOT NULL,
    cd_trn_tef             bigint  NOT NULL,
    cd_adm_cartao          bigint,
    nr_autorizacao         text,
    cod_rede               integer,
    cod_modalidade         text,
    cod_bandeira           integer,
    vl_cartao              numeric(15,4),
    nsu_tef                bigint,
    vl_saque_cartao        numeric(15,4),
    trn_pos                integer,
    gerenciador_tef        integer,
    tp_adm                 integer,
    qt_parc                integer,
    ds_bandeira            text,
    nr_comprovante         text,
    nr_estabelecimento     text,
    tipo_transacao         integer,
    st_transacao           integer,
    retorno_tef            integer,
    sts_imp_comp           integer,
    obs                    text,
    nr_controle_transacao  text,
    dt_transacao           text,
    hr_transacao           text,
    ds_forma_pag_qr_beltaro text,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr, cd_trn_tef)
);

CREATE OR REPLACE VIEW v_pdv_tef_pendentes AS
SELECT t.cd_emp, t.cd_filial, t.cd_cx, t.cd_vd, t.cd_trn_tef, t.cod_modalidade, t.nsu_tef, t.nr_controle_transacao,
       t.dt_transacao, t.hr_transacao, t.trn_pos, t.tipo_transacao, t.st_transacao, t.ds_bandeira, t.nr_comprovante,
       t.vl_cartao, 0 AS tp_cupom, NULL::integer AS tp_cupom_nao_fiscal
  FROM pdv_vd_tef t
UNION ALL
SELECT t.cd_emp, t.cd_filial, t.cd_cx, t.cd_ctr, t.cd_trn_tef, t.cod_modalidade, t.nsu_tef, t.nr_controle_transacao,
       t.dt_transacao, t.hr_transacao, t.trn_pos, t.tipo_transacao, t.st_transacao, t.ds_bandeira, t.nr_comprovante,
       t.vl_cartao, 1, c.tp_cupom_nao_fiscal
  FROM pdv_cupom_nao_fiscal_tef t
  LEFT JOIN pdv_cupom_nao_fiscal c ON c.cd_emp = t.cd_emp AND c.cd_filial = t.cd_filial AND c.cd_cx = t.cd_cx AND c.cd_ctr = t.cd_ctr;

-- VS: sale screen (frmVendas: Produto.BuscaProduto/BuscaDadosProduto, Venda.RegistraProduto, seller,
-- LGPD settings). Products, barcodes, units, prices, taxes; p_est_prod_descontos gives price, stock and
-- the best discount of a product for the branch (cd_prod, or the barcode when p_tp_busca = 1).
ALTER TABLE glb_usu_filial ADD COLUMN IF NOT EXISTS cd_emp integer NOT NULL DEFAULT 1;
-- A seller's own discount limit; libera_desc lets him authorise more (frmDescProd, frmLiberaDesc).
ALTER TABLE fp_func ADD COLUMN IF NOT EXISTS perc_desc numeric(15,4) DEFAULT 0;
ALTER TABLE fp_func ADD COLUMN IF NOT EXISTS libera_desc integer DEFAULT 0;
ALTER TABLE fp_func ADD COLUMN IF NOT EXISTS senha text;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS sts_prod integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS cd_un_vd integer;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS ncm_prod varchar(8);
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS nr_cest text;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS nr_serv text;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS plu_prod text;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS flag_direto_pdv integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS flag_prod_kit integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS perc_desc_fix numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS origem_produto integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS qtde_ponto_fidel numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS ctr_lote integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS controle_sngpc integer DEFAULT 0;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS cd_trib_vd integer;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS perc_icms_n_cont_esta numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS cd_cst_pis text;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS cd_cst_cofins text;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS vlr_custo numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS perc_pis numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS perc_cofins numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS nr_serv_mun text;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS cst_tp_trib_pis integer DEFAULT 0;
ALTER TABLE est_prod_cpl ADD COLUMN IF NOT EXISTS cst_tp_trib_cofins integer DEFAULT 0;
ALTER TABLE est_prod_preco ADD COLUMN IF NOT EXISTS sts_preco integer DEFAULT 0;
ALTER TABLE est_prod_preco ADD COLUMN IF NOT EXISTS perc_desc numeric(15,4) DEFAULT 0;
ALTER TABLE est_prod_preco ADD COLUMN IF NOT EXISTS perc_desc_limite numeric(15,4) DEFAULT 0;
-- 2: the product has a "verba" (supplier-funded) discount the PDV may give up to perc_desc_limite (Ctrl+Shift+D).
ALTER TABLE est_prod_preco ADD COLUMN IF NOT EXISTS flag_verba_descon integer DEFAULT 0;

-- Programmed price of a product until dt_vencto (Produto.BuscaPrecoProgramado, price check F8).
CREATE TABLE IF NOT EXISTS est_prod_preco_prg (
    cd_emp      integer NOT NULL,
    cd_prod     bigint NOT NULL,
    dt_vencto   date NOT NULL,
    vlr_prod    numeric(15,4),
    PRIMARY KEY (cd_emp, cd_prod, dt_vencto)
);

CREATE TABLE IF NOT EXISTS est_prod_un_med (
    cd_emp      integer NOT NULL,
    cd_ctr_un   integer NOT NULL,
    ds_un       varchar(6),
    tp_un       integer DEFAULT 0,
    PRIMARY KEY (cd_emp, cd_ctr_un)
);

CREATE TABLE IF NOT EXISTS est_prod_cd_barra (
    cd_emp               integer NOT NULL,
    cd_barra             varchar(20) NOT NULL,
    cd_prod              bigint NOT NULL,
    flag_pre_vencidos    integer DEFAULT 0,
    ean_caixa_fechada    integer DEFAULT 0,
    principal_cod_barra  integer DEFAULT 0,
    PRIMARY KEY (cd_emp, cd_barra)
);

CREATE TABLE IF NOT EXISTS est_prod_rem_pre_venc_it_lote (
    cd_emp      integer NOT NULL,
    ean         varchar(20) NOT NULL,
    cd_lote     bigint NOT NULL,
    PRIMARY KEY (cd_emp, ean, cd_lote)
);

CREATE TABLE IF NOT EXISTS est_trib (
    cd_trib         integer NOT NULL PRIMARY KEY,
    cd_trib_fc      varchar(3),
    icms            integer DEFAULT 0,
    icms_rd         integer DEFAULT 0,
    subs_trib       integer DEFAULT 0,
    subs_trib_ant   integer DEFAULT 0,
    isento          integer DEFAULT 0,
    flag_outros     integer DEFAULT 0,
    perc_red_vd     numeric(15,4) DEFAULT 0
);

-- IBPT rates by NCM (De Olho no Imposto), filled by the back office.
CREATE TABLE IF NOT EXISTS glb_ibpt (
    ncm                           varchar(8) NOT NULL PRIMARY KEY,
    perc_aliq_federal_nacional    numeric(15,4),
    perc_aliq_federal_importador  numeric(15,4),
    perc_aliq_estadual            numeric(15,4),
    perc_aliq_municipal           numeric(15,4)
);

CREATE TABLE IF NOT EXISTS glb_config_aceite_lgpd (
    cd_config_aceite_lgpd           integer NOT NULL PRIMARY KEY,
    ativa_valid_clientes_avista     integer DEFAULT 0,
    ativa_valid_clientes_convenio   integer DEFAULT 0,
    ativa_valid_clientes_crediario  integer DEFAULT 0,
    bloq_venda_aceite_pend          integer DEFAULT 0,
    notificar_pend_aceite           integer DEFAULT 0,
    msg_confirma_pinpad             text
);

CREATE OR REPLACE VIEW v_pdv_imposto_ibpt AS
SELECT p.cd_emp, p.cd_prod, ''::text AS uf, i.perc_aliq_federal_nacional, i.perc_aliq_federal_importador,
       i.perc_aliq_estadual, i.perc_aliq_municipal, p.origem_produto
  FROM est_prod p
 INNER JOIN glb_ibpt i ON i.ncm = p.ncm_prod;

CREATE OR REPLACE VIEW v_pdv_vd_est_prod AS
SELECT p.cd_emp, c.cd_filial, p.cd_prod, p.ds_prod, c.qt_est, c.cd_trib_vd, c.perc_icms_n_cont_esta,
       t.perc_red_vd, pr.vlr_tabela, pr.vlr_oferta, t.cd_trib_fc, c.tp_prod, p.flag_prod_kit,
       0::numeric AS tx_imposto, p.ncm_prod, t.icms, t.subs_trib, t.icms_rd, t.isento, t.subs_trib_ant, t.flag_outros,
       CASE WHEN f.flag_micro_empresa = 1 THEN 1 ELSE 3 END AS tipo_regime_empresa,
       COALESCE(fc.perc_fcp, 0) AS perc_fcp, ''::text AS cd_benef, 0 AS motivo_desonerado_icms, 0 AS icms_desonerado,
       p.origem_produto, p.nr_cest, 0::numeric AS perc_fecop_st, 0::numeric AS perc_fecop_ret,
       0::numeric AS perc_red_base_calc_efet, 0::numeric AS perc_icms_efet, 0::numeric AS perc_icms_ret,
       0::numeric AS vlr_base_calc_efet, 0::numeric AS vlr_icms_efet, 0 AS prod_excessao_fecop,
       t.cd_trib_fc AS cd_trib_fc_farm_popular, ''::text AS cd_benef_farm_popular,
       0 AS motivo_desonerado_icms_farm_popular, 0 AS icms_desonerado_farm_popular
  FROM est_prod p
 INNER JOIN est_prod_cpl c ON c.cd_emp = p.cd_emp AND c.cd_prod = p.cd_prod
 INNER JOIN prc_filial f ON f.cd_emp = c.cd_emp AND f.cd_filial = c.cd_filial
  LEFT JOIN est_trib t ON t.cd_trib = c.cd_trib_vd
  LEFT JOIN est_prod_preco pr ON pr.cd_emp = c.cd_emp AND pr.cd_filial = c.cd_filial AND pr.cd_prod = c.cd_prod AND pr.sts_preco = 0
  LEFT JOIN glb_cid ci ON ci.cd_cid = f.cd_cid
  LEFT JOIN est_prod_fecop_uf fc ON fc.cd_emp = p.cd_emp AND fc.cd_prod = p.cd_prod AND fc.uf = ci.uf;

CREATE OR REPLACE FUNCTION p_est_prod_descontos(p_cd_emp integer, p_cd_filial integer, p_cd_prod bigint,
    p_cd_conv bigint, p_cartao text, p_tp_busca integer, p_cd_cli bigint, p_qtde numeric, p_casas integer,
    p_a integer, p_b integer, p_frm_pgto integer, p_c integer, p_cd_parceiro integer DEFAULT 0, p_propz integer DEFAULT 0)
RETURNS TABLE (cd_emp integer, cd_filial integer, cd_prod bigint, tp_prod integer, vlr_tabela numeric, vlr_oferta numeric,
    perc_desc numeric, maior_perc_desc numeric, perc_desc_limite numeric, perc_desc_pos_pbm numeric, tp_desconto integer,
    cd_tbl_desc integer, flag_verba_descon integer, libera_vd_conv integer, qtde_estoque numeric, qtde_ponto_fidel numeric,
    cd_familia integer, ds_familia text, qtde_limite_venda_familia integer, perc_pis numeric, perc_red_vd numeric,
    perc_cofins numeric, vlr_custo numeric)
LANGUAGE sql STABLE AS $$
SELECT c.cd_emp, c.cd_filial, c.cd_prod, COALESCE(c.tp_prod, 0), ROUND(COALESCE(pr.vlr_tabela, 0), p_casas),
       ROUND(COALESCE(pr.vlr_oferta, 0), p_casas), COALESCE(pr.perc_desc, 0), COALESCE(pr.perc_desc, 0),
       COALESCE(pr.perc_desc_limite, 0), 0::numeric, 0, 0, COALESCE(pr.flag_verba_descon, 0), 1, COALESCE(c.qt_est, 0), COALESCE(p.qtde_ponto_fidel, 0),
       0, ''::text, 0, COALESCE(c.perc_pis, 0), COALESCE(t.perc_red_vd, 0), COALESCE(c.perc_cofins, 0), COALESCE(c.vlr_custo, 0)
  FROM est_prod_cpl c
 INNER JOIN est_prod p ON p.cd_emp = c.cd_emp AND p.cd_prod = c.cd_prod
  LEFT JOIN est_trib t ON t.cd_trib = c.cd_trib_vd
  LEFT JOIN est_prod_preco pr ON pr.cd_emp = c.cd_emp AND pr.cd_filial = c.cd_filial AND pr.cd_prod = c.cd_prod AND pr.sts_preco = 0
 WHERE c.cd_emp = p_cd_emp AND c.cd_filial = p_cd_filial
   AND c.cd_prod = CASE WHEN p_tp_busca = 1
                        THEN (SELECT b.cd_prod FROM est_prod_cd_barra b WHERE b.cd_emp = p_cd_emp AND b.cd_barra = lpad(p_cd_prod::text, 13, '0'))
                        ELSE p_cd_prod END
$$;

-- DB: the other tables of ClassesBD (columns = public properties, primary key = the [Key] set; where the
-- class has none, the columns that name one row).
CREATE TABLE IF NOT EXISTS est_orc_cpl_rc_cli_fideli_pontos_debito (
    cd_emp                           integer,
    cd_filial                        integer,
    cd_orc                           bigint NOT NULL,
    cd_prod                          bigint NOT NULL,
    cd_ctr_pontos                    bigint NOT NULL,
    PRIMARY KEY (cd_orc, cd_prod, cd_ctr_pontos)
);

CREATE TABLE IF NOT EXISTS est_prod_desconto_temp (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_ctr_vd                        bigint NOT NULL,
    cd_ctr_orc                       bigint NOT NULL,
    cd_prod                          bigint NOT NULL,
    qt_it                            numeric(15,4),
    cd_it                            integer NOT NULL,
    vlr_item                         numeric(15,4),
    vlr_item_liq                     numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_ctr_vd, cd_ctr_orc, cd_prod, cd_it)
);

CREATE TABLE IF NOT EXISTS est_rps (
    id                               bigint NOT NULL,
    cd_emp                           integer,
    cd_filial                        integer,
    dt_comp                          date,
    dt_emis                          date,
    tp_rps                           integer,
    num_rps                          integer,
    serie_rps                        integer,
    cd_nt_op_servico                 integer,
    reg_esp_trib                     integer,
    opt_simples                      integer,
    incent_fiscal                    integer,
    status                           integer,
    trib_mun                         integer,
    trib_prest                       integer,
    vlr_servicos                     numeric(15,4),
    vlr_deducoes                     numeric(15,4),
    vlr_pis                          numeric(15,4),
    vlr_cofins                       numeric(15,4),
    vlr_inss                         numeric(15,4),
    vlr_ir                           numeric(15,4),
    vlr_inicial                      numeric(15,4),
    vlr_multa                        numeric(15,4),
    vlr_juros                        numeric(15,4),
    vlr_ipi                          numeric(15,4),
    pgto_parc_antecip                integer,
    vlr_csll                         numeric(15,4),
    vlr_iss                          numeric(15,4),
    vlr_iss_ret                      numeric(15,4),
    vlr_otr_retencoes                numeric(15,4),
    vlr_base_calculo                 numeric(15,4),
    perc_alq_iss                     numeric(15,4),
    vlr_liquido_nfse                 numeric(15,4),
    vlr_desc_incondicionado          numeric(15,4),
    vlr_desc_condicionado            numeric(15,4),
    vlr_red_bc                       numeric(15,4),
    vlr_repasse                      numeric(15,4),
    vlr_aprox_imposto                numeric(15,4),
    perc_alq_aprox_imposto           numeric(15,4),
    cnpj_tomador                     varchar(14),
    rz_tomador                       varchar(100),
    end_tomador                      varchar(100),
    nr_tomador                       varchar(100),
    cpl_tomador                      varchar(100),
    bairro_tomador                   varchar(100),
    cd_mun_tomador                   varchar(100),
    uf_tomador                       varchar(100),
    cep_tomador                      varchar(100),
    cnpj_prestador                   varchar(100),
    insc_mun_prestador               varchar(100),
    end_prestador                    varchar(100),
    nr_prestador                     varchar(100),
    cpl_prestador                    varchar(100),
    bairro_prestador                 varchar(100),
    uf_prestador                     varchar(100),
    cep_prestador                    varchar(100),
    ddd_prestador                    varchar(100),
    cd_pais_prestador                varchar(100),
    tel_prestador                    varchar(100),
    rz_prestador                     varchar(100),
    email_prestador                  varchar(100),
    cidade_tomador                   varchar(60),
    cidade_prestador                 varchar(60),
    tel_tomador                      varchar(50),
    email_tomador                    varchar(150),
    PRIMARY KEY (id)
);

CREATE TABLE IF NOT EXISTS est_rps_it (
    id                               bigint NOT NULL,
    rps_id                           bigint NOT NULL,
    cd_emp                           integer,
    cd_filial                        integer,
    cd_cnae                          integer,
    cd_trib_municipio                integer,
    desc_servico                     varchar(50),
    vlr_iss_retido                   numeric(15,4),
    item_lista_servico               varchar(100),
    cd_mun_incidencia                integer,
    qtd_serv                         integer,
    serie_prestacao                  integer,
    serv_tributavel                  integer,
    tp_recolhimento                  integer,
    vlr_desconto                     numeric(15,4),
    vlr_total                        numeric(15,4),
    vlr_unitario                     numeric(15,4),
    cd_prod                          integer,
    PRIMARY KEY (id, rps_id)
);

CREATE TABLE IF NOT EXISTS est_rps_config (
    cd_filial                        integer NOT NULL,
    param                            text NOT NULL,
    valor                            text,
    PRIMARY KEY (cd_filial, param)
);

CREATE TABLE IF NOT EXISTS est_rps_it_ibs_cbs (
    rps_id                           bigint NOT NULL,
    rps_it_id                        bigint NOT NULL,
    finnfse                          integer,
    indfinal                         integer,
    inddest                          integer,
    cindop                           text,
    cst                              text,
    cclasstrib                       text,
    ccredpres                        text,
    cstreg                           text,
    cclasstribreg                    text,
    pdifuf                           numeric(15,4),
    pdifmun                          numeric(15,4),
    pdifcbs                          numeric(15,4),
    tpoper                           integer,
    refnfse                          text,
    tpentegov                        integer,
    clocalidadeincid                 text,
    xlocalidadeincid                 text,
    vbc                              numeric(15,4),
    vcalcreerepres                   numeric(15,4),
    pibsuf                           numeric(15,4),
    predaliquf                       numeric(15,4),
    paliqefetuf                      numeric(15,4),
    pibsmun                          numeric(15,4),
    predaliqmun                      numeric(15,4),
    paliqefetmun                     numeric(15,4),
    pcbs                             numeric(15,4),
    predaliqcbs                      numeric(15,4),
    paliqefetcbs                     numeric(15,4),
    predaliqcompragov                numeric(15,4),
    pefetibsufregular                numeric(15,4),
    vtribibsufregular                numeric(15,4),
    pefetibsmunregular               numeric(15,4),
    vtribibsmunregular               numeric(15,4),
    pefetcbsregular                  numeric(15,4),
    vtribcbsregular                  numeric(15,4),
    pefetibsufcompragov              numeric(15,4),
    pcredpresumidoibs                numeric(15,4),
    vcredpresumidoibs                numeric(15,4),
    vtribcbscompragov                numeric(15,4),
    vtribibsmuncompragov             numeric(15,4),
    pefetibsmuncompragov             numeric(15,4),
    pefetcbscompragov                numeric(15,4),
    vtribibsufcompragov              numeric(15,4),
    vcredpresumidocbs                numeric(15,4),
    pcredpresumidocbs                numeric(15,4),
    vdifcbs                          numeric(15,4),
    vdifibsmun                       numeric(15,4),
    vdifibsuf                        numeric(15,4),
    vtotnf                           numeric(15,4),
    tot_paliqeferegibsuf             numeric(15,4),
    tot_vtribregibsuf                numeric(15,4),
    tot_paliqeferegibsmun            numeric(15,4),
    tot_vtribregibsmun               numeric(15,4),
    tot_paliqeferegcbs               numeric(15,4),
    tot_vtribregcbs                  numeric(15,4),
    tot_pibsuf                       numeric(15,4),
    tot_vibsuf                       numeric(15,4),
    tot_pibsmun                      numeric(15,4),
    tot_vibsmun                      numeric(15,4),
    tot_pcbs                         numeric(15,4),
    tot_vcbs                         numeric(15,4),
    tot_vibstot                      numeric(15,4),
    tot_pcredpresibs                 numeric(15,4),
    tot_vcredpresibs                 numeric(15,4),
    tot_vdifuf                       numeric(15,4),
    tot_vdifmun                      numeric(15,4),
    PRIMARY KEY (rps_id, rps_it_id)
);

CREATE TABLE IF NOT EXISTS glb_autr_conc (
    cd_ctrl                          numeric(15,4) NOT NULL,
    cd_cx                            integer,
    cd_procd                         integer,
    cd_usu_autr                      bigint,
    dt_autr                          date,
    hr_autr                          timestamp,
    tp_procd                         integer,
    PRIMARY KEY (cd_ctrl)
);

CREATE TABLE IF NOT EXISTS glb_procd_outr (
    cd_outr_procd                    integer NOT NULL,
    ds_outr_procd                    text,
    cd_outr_frm                      integer,
    PRIMARY KEY (cd_outr_procd)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_est_entid_doacao (
    cd_emp                           integer,
    cd_filial                        integer,
    cd_cx                            integer,
    cd_ctr                           bigint,
    cd_entid                         bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_est_recb_pdv (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    cd_recb_pdv                      bigint,
    ident_recb_pdv                   text,
    dt_vencto                        date,
    vlr_recb_pdv                     numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_est_rps (
    cd_emp                           integer,
    cd_filial                        integer,
    cd_cx                            integer,
    cd_ctr                           bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_est_rps_it (
    cd_emp                           integer,
    cd_filial                        integer,
    cd_cx                            integer,
    cd_ctr                           bigint,
    cd_ctr_it                        bigint,
    cd_prod                          bigint,
    tipo_imposto                     bigint,
    qt_it                            numeric(15,4),
    vlr_unitario                     numeric(15,4),
    vlr_desconto                     numeric(15,4),
    vlr_total                        numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr, cd_ctr_it)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_rec_fatura (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    cd_rc_deb                        integer NOT NULL,
    dt_vencto                        date,
    vlr_sld_dp                       numeric(15,4),
    vlr_min_pgto                     numeric(15,4),
    vlr_tot_recbto                   numeric(15,4),
    cd_ctr_pgto                      integer,
    cd_ctr_fecha                     integer,
    tp_pgto_offline                  integer,
    st_paga                          integer,
    vlr_pago                         numeric(15,4),
    nrfatura                         text,
    vlrjuros                         numeric(15,4),
    vlr_origin_fatura                numeric(15,4),
    vlrdesconto                      numeric(15,4),
    vlrtotal                         numeric(15,4),
    filial_origem                    integer,
    dt_lancto                        timestamp,
    nrdoc                            text,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr, cd_rc_deb)
);

CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_rec_parc_cred (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    cd_ctr_parc                      integer NOT NULL,
    vlr_parc                         numeric(15,4),
    cd_ctr_pgto                      integer,
    tp_pgto_offline                  integer,
    st_paga                          integer,
    vlr_pago                         numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr, cd_ctr_parc)
);

CREATE TABLE IF NOT EXISTS pdv_cx_arq (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_arq                           integer NOT NULL,
    tp_arq                           integer,
    dt_arq                           date,
    arquivo                          bytea,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_arq)
);

CREATE TABLE IF NOT EXISTS pdv_cx_terminal_pos (
    cd_emp                           integer,
    cd_filial                        integer,
    id_pos                           integer NOT NULL,
    cd_cx                            integer,
    chaverequisicaopos               text,
    chavevalidadorpos                text,
    serialpos                        text,
    terminal_pos_disponivel          text,
    codest                           integer,
    merchanid                        text,
    PRIMARY KEY (id_pos)
);

CREATE TABLE IF NOT EXISTS pdv_pos_diaria_ecf (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_cx                            integer NOT NULL,
    dt_mov                           date NOT NULL,
    vl_gt_ini                        numeric(15,4),
    vl_gt_fin                        numeric(15,4),
    coo_ini                          bigint,
    coo_fin                          bigint,
    cont_reducao_z                   bigint,
    cont_reinicio_op                 bigint,
    hr_abertura                      timestamp,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, dt_mov)
);

CREATE TABLE IF NOT EXISTS pdv_vd_beltaro_integracao_bins (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cod_bin                          varchar(6) NOT NULL,
    ultimos_4_digitos                varchar(4),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cod_bin)
);

CREATE TABLE IF NOT EXISTS pdv_vd_crm_bonus_totals (
    cd_emp                           bigint NOT NULL,
    cd_filial                        bigint NOT NULL,
    cd_cx                            bigint NOT NULL,
    cd_vd                            bigint NOT NULL,
    dt_vd                            timestamp,
    sts_envio_crm_bonus              integer,
    descricao_erro                   text,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_it_beltaro_integracao (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    qt_desc_item                     integer NOT NULL,
    cd_it                            integer NOT NULL,
    cd_prod                          bigint,
    ean                              text,
    produto_descricao                text,
    valor_itec                       numeric(15,4),
    valor_aplicado_integracao        numeric(15,4),
    integracao                       text,
    id_promocao                      text,
    cod_bin                          text,
    titulo_promocao                  text,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, qt_desc_item, cd_it)
);

CREATE TABLE IF NOT EXISTS pdv_vd_it_ibs_cbs (
    cd_emp                           integer,
    cd_filial                        integer,
    cd_vd                            bigint,
    cd_it                            integer,
    cd_prod                          bigint,
    cd_trib_ibs_cbs                  integer,
    cst_ibs_cbs                      text,
    class_trib_ibs_cbs               text,
    vlr_bc_ibs_cbs                   numeric(15,4),
    perc_ibs_uf                      numeric(15,4),
    perc_ibs_uf_diferimento          numeric(15,4),
    vlr_ibs_uf_diferimento           numeric(15,4),
    vlr_ibs_uf_dev_trib              numeric(15,4),
    perc_ibs_uf_red                  numeric(15,4),
    perc_ibs_uf_red_efet             numeric(15,4),
    vlr_ibs_uf                       numeric(15,4),
    perc_ibs_mun                     numeric(15,4),
    perc_ibs_mun_diferimento         numeric(15,4),
    vlr_ibs_mun_diferimento          numeric(15,4),
    vlr_ibs_mun_dev_trib             numeric(15,4),
    perc_ibs_mun_red                 numeric(15,4),
    perc_ibs_mun_red_efet            numeric(15,4),
    vlr_ibs_mun                      numeric(15,4),
    vlr_ibs                          numeric(15,4),
    perc_cbs                         numeric(15,4),
    perc_cbs_diferimento             numeric(15,4),
    vlr_cbs_diferimento              numeric(15,4),
    vlr_cbs_dev_trib                 numeric(15,4),
    perc_cbs_red                     numeric(15,4),
    perc_cbs_red_efet                numeric(15,4),
    vlr_cbs                          numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, cd_it)
);

CREATE TABLE IF NOT EXISTS pdv_vd_pesq_satisfacao (
    cd_pesq                          integer NOT NULL,
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            integer NOT NULL,
    cd_cli                           integer,
    nt_pesq                          integer,
    dt_pesq                          timestamp,
    hr_pesq                          timestamp,
    PRIMARY KEY (cd_pesq, cd_emp, cd_filial, cd_vd)
);

CREATE TABLE IF NOT EXISTS pdv_vd_reshop_consld (
    cd_vd                            bigint NOT NULL,
    data_envio                       date,
    PRIMARY KEY (cd_vd)
);

CREATE TABLE IF NOT EXISTS prc_sistemas_ctr_versao (
    cd_usu                           bigint,
    end_ip                           text,
    maquina                          text,
    sistema                          text,
    versao                           text,
    data_hora                        text,
    PRIMARY KEY (sistema, maquina)
);

CREATE TABLE IF NOT EXISTS rc_cli_fideli_pontos_debito (
    cd_emp                           integer,
    cd_ctr_pontos                    bigint NOT NULL,
    cd_cli                           bigint,
    qtde_pontos                      numeric(15,4),
    dt_cad                           date,
    cd_usu                           bigint,
    cd_mt_ponto                      bigint,
    app_name                         text,
    PRIMARY KEY (cd_ctr_pontos)
);

CREATE TABLE IF NOT EXISTS rc_vd_conv (
    cd_emp                           integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    cd_filial                        integer,
    cd_cx                            integer,
    nr_ecf                           bigint,
    cd_cli                           bigint,
    dt_vd                            date,
    dt_fecha                         date,
    vlr_conv                         numeric(15,4),
    st_fechvd_conv                   integer,
    cd_usu                           bigint,
    dt_cad                           date,
    dt_atual                         date,
    tp_lanc                          integer,
    nr_autorizacao                   text,
    parc                             integer,
    tp_cancel                        integer,
    cd_conv                          bigint,
    hr_vd                            timestamp,
    dt_glosa                         date,
    flag_conv_afastado               integer,
    qtd_dias_prorrog                 integer,
    PRIMARY KEY (cd_emp, cd_ctr)
);

-- VS: lots a budget's item was reserved from (Venda.RegistraProduto when the sale imports a budget, F6/L).
CREATE TABLE IF NOT EXISTS est_orc_cpl_lote (
    cd_emp      integer NOT NULL,
    cd_filial   integer NOT NULL,
    cd_orc      bigint NOT NULL,
    cd_it       integer NOT NULL,
    cd_prod     bigint NOT NULL,
    cd_lote     bigint NOT NULL,
    nr_lote     text,
    qtde_lote   numeric(15,4),
    dt_fabr     date,
    dt_valid    date,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_it, cd_lote)
);

-- VS: procedures a supervisor released on the budget, carried into the sale (frmVendas.GravaLiberacoesProcedimentoOrcamento).
CREATE TABLE IF NOT EXISTS est_orc_glb_procd_outr_lib (
    cd_emp         integer NOT NULL,
    cd_filial      integer NOT NULL,
    cd_orc         bigint NOT NULL,
    cd_outr_procd  integer NOT NULL,
    cd_usu         bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_outr_procd)
);

-- VS: payments already taken on a budget, carried into the sale when it is imported (frmVendas.Avancadas Grava*).
CREATE TABLE IF NOT EXISTS est_orc_pag_cheque (
    cd_emp integer NOT NULL, cd_filial integer NOT NULL, cd_orc bigint NOT NULL, nr_chq text NOT NULL,
    cd_bc_chq integer, ag_chq text, cpf text, nr_cnt_chq text, c1_chq text, c2_chq text, c3_chq text, comp_chq text,
    mes_ano_cnt_chq text, ano_chq text, dt_vencto date, vlr_pag numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, nr_chq)
);
CREATE TABLE IF NOT EXISTS est_orc_nortadex (
    cd_emp integer NOT NULL, cd_filial integer NOT NULL, cd_orc bigint NOT NULL, cd_moeda integer NOT NULL,
    cpf_cgc text, id_empresa text, nr_cartao text, nr_transacao text, pede_senha integer, prog_desc text,
    vlr_aut numeric(15,4), vlr_pagto numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_moeda)
);
CREATE TABLE IF NOT EXISTS est_orc_rc_cli_fideli_vale_compra (
    cd_emp integer NOT NULL, cd_filial integer NOT NULL, cd_orc bigint NOT NULL, cd_ctr_vale_cp bigint NOT NULL,
    nr_autorizador text, vlr_vale_cp numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_ctr_vale_cp)
);
CREATE TABLE IF NOT EXISTS est_orc_beltaro_promo (
    cd_emp integer NOT NULL, cd_filial integer NOT NULL, cd_orc bigint NOT NULL, cd_moeda integer NOT NULL,
    cd_ctr_glb_tp_fidel_linxpromo integer, ds_tp_cartao text, nr_cartao_beltaro_promo text, nr_cartao_fidelidade text,
    qtde_parc integer, vlr_pagto numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_moeda)
);

-- VS: the till's NFC-e set-up checked before the sale screen opens (Caixa.DiagnosticoConfiguracaoCaixa).
CREATE OR REPLACE VIEW v_diagnostico_configuracao AS
SELECT cx.cd_emp, f.cd_filial, cx.cd_cx, s.cd_nf_serie, nr.cd_nf, f.cd_cid AS codigocidcadastrofilial, ci.cd_cid,
       ci.cd_municipio_ibge,
       COALESCE((SELECT vl_parametro FROM pdv_parametro p WHERE p.cd_emp = cx.cd_emp AND p.nm_parametro = 'URL_CONSULTA_NFCE'
                  AND p.cd_filial IN (0, cx.cd_filial) ORDER BY p.cd_filial DESC LIMIT 1), '') AS url_consulta_nfce,
       COALESCE((SELECT vl_parametro FROM pdv_parametro p WHERE p.cd_emp = cx.cd_emp AND p.nm_parametro = 'AMBIENTE_PRODUCAO_NFCE'
                  AND p.cd_filial IN (0, cx.cd_filial) ORDER BY p.cd_filial DESC LIMIT 1), '') AS ambiente_producao_nfce
  FROM pdv_cx cx
  LEFT JOIN prc_filial f ON f.cd_emp = cx.cd_emp AND f.cd_filial = cx.cd_filial
  LEFT JOIN glb_cid ci ON ci.cd_cid = f.cd_cid
  LEFT JOIN pdv_cx_est_nf_serie s ON s.cd_emp = cx.cd_emp AND s.cd_filial = cx.cd_filial AND s.cd_cx = cx.cd_cx
  LEFT JOIN est_nfce_nr nr ON nr.cd_emp = s.cd_emp AND nr.cd_filial = s.cd_filial AND nr.cd_nf_serie = s.cd_nf_serie;
-- PR: OpenCashBack order of a sale (OpenCashBackBase).
CREATE TABLE IF NOT EXISTS pdv_vd_opencashback (
    cd_emp                  integer NOT NULL,
    cd_filial               integer NOT NULL,
    cd_vd                   bigint NOT NULL,
    id_externo              text,
    cashback_utilizado      numeric(15,4),
    cashback_saldo_total    numeric(15,4),
    cashback_limite_venda   numeric(15,4),
    autentic_dois_fatores   integer,
    confirmado              integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd)
);

-- NF: agreement customers of a sale (frmReimpressaoConv reprints the note of an agreement sale).
-- The agreement receipt (F7 on the payment screen) reads the member's and the agreement's credit status and esp_cli.
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS esp_cli integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS sts_cred integer DEFAULT 0;
ALTER TABLE rc_cli_conv ADD COLUMN IF NOT EXISTS sts_cred integer DEFAULT 0;
CREATE OR REPLACE VIEW v_pdv_vd_rc_cli_conv AS
SELECT cc.cd_emp, cc.cd_conv, cc.cd_cli, cc.ds_conv, cc.tp_conv, c.rz_cli, c.rot_conv_ext, c.esp_cli,
       CASE WHEN c.sts_cred = 1 THEN 'BLOQUEADO' ELSE 'LIBERADO' END AS sts_cred_conveniado,
       CASE WHEN cc.sts_cred = 1 THEN 'BLOQUEADO' ELSE 'LIBERADO' END AS sts_cred_convenio
  FROM rc_cli_conv cc
 INNER JOIN rc_cli c ON c.cd_emp = cc.cd_emp AND c.cd_cli = cc.cd_cli;

-- TE: a sale's pending TEF rows take the till from the sale (the writers of pdv_vd_tef leave cd_cx unset).
CREATE OR REPLACE VIEW v_pdv_tef_pendentes AS
SELECT t.cd_emp, t.cd_filial, COALESCE(NULLIF(t.cd_cx, 0), v.cd_cx) AS cd_cx, t.cd_vd, t.cd_trn_tef, t.cod_modalidade, t.nsu_tef,
       t.nr_controle_transacao, t.dt_transacao, t.hr_transacao, t.trn_pos, t.tipo_transacao, t.st_transacao, t.ds_bandeira,
       t.nr_comprovante, t.vl_cartao, 0 AS tp_cupom, NULL::integer AS tp_cupom_nao_fiscal
  FROM pdv_vd_tef t
  LEFT JOIN pdv_vd v ON v.cd_emp = t.cd_emp AND v.cd_filial = t.cd_filial AND v.cd_vd = t.cd_vd
UNION ALL
SELECT t.cd_emp, t.cd_filial, t.cd_cx, t.cd_ctr, t.cd_trn_tef, t.cod_modalidade, t.nsu_tef, t.nr_controle_transacao,
       t.dt_transacao, t.hr_transacao, t.trn_pos, t.tipo_transacao, t.st_transacao, t.ds_bandeira, t.nr_comprovante,
       t.vl_cartao, 1, c.tp_cupom_nao_fiscal
  FROM pdv_cupom_nao_fiscal_tef t
  LEFT JOIN pdv_cupom_nao_fiscal c ON c.cd_emp = t.cd_emp AND c.cd_filial = t.cd_filial AND c.cd_cx = t.cd_cx AND c.cd_ctr = t.cd_ctr;
ALTER TABLE pdv_comprovantes_armazenados ADD COLUMN IF NOT EXISTS id_comprovantes serial;
-- Items of a sale in normal status, as the RPS (services) split reads them on closing.
CREATE OR REPLACE VIEW v_pdv_vd_it AS
SELECT i.cd_emp, i.cd_filial, i.cd_vd, i.cd_it, i.cd_prod, COALESCE(i.cd_prod_kit, 0) AS cd_prod_kit,
       i.qt_it, i.vlr_it, i.vlr_tot_it AS tot_it, COALESCE(i.tx_desc, 0) AS tx_desc
  FROM pdv_vd_it i
 WHERE i.st_it = 1;

-- F1: orçamentos e colunas do cliente que as telas de venda leem.
-- Orçamentos (quotes) read by frmOrcamento into clsObjetos.dsOrcamento (one row per item, est_orc.* then
-- est_orc_cpl.*) and by frmListaOrcamento / frmVendas.CarregarOrcamento. cd_vend lives in the header only:
-- CarregarOrcamento reads row["cd_vend"] for header and items alike.
CREATE TABLE IF NOT EXISTS est_orc (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint NOT NULL,
    sts_orc                          varchar(1) DEFAULT '0',
    nr_coo                           bigint,
    tp_orc                           integer DEFAULT 0,
    dt_emi                           date,
    hr_emi                           timestamp,
    cd_cli                           bigint,
    cd_cli_dep                       bigint,
    nm_cli                           varchar(60),
    nm_fant_cli                      varchar(60),
    cgc_cpf                          varchar(14),
    cgc_cpf_cli                      varchar(14),
    nm_comprador                     varchar(60),
    cd_vend                          bigint,
    cd_frm_pgto                      integer,
    cd_conv                          bigint,
    qt_parc_conv                     integer,
    perc_rec_conv                    numeric(15,4),
    tp_perc_rec_conv                 integer,
    qtd_dias_prorrog                 integer,
    tipo_prazo_pgto                  integer,
    nr_ped_televd                    bigint,
    entrega_balcao                   integer DEFAULT 0,
    tp_orc_entg                      integer,
    tipo_frete                       integer,
    vlr_frete_tot                    numeric(15,4),
    vlr_troco_entrega                numeric(15,4),
    vlr_prod                         numeric(15,4),
    vlr_desc_sub_total_crescevendas  numeric(15,4),
    orig_orc                         integer,
    obs                              text,
    dados_adicionais                 text,
    nr_cartao_fidelidade             varchar(30),
    cd_ctr_glb_tp_fidel_linxpromo    bigint,
    tipo_desconto_beltaro_promo      integer,
    qtde_pontos_cliente              numeric(15,4),
    vd_troca_fidel                   integer,
    venda_dotz                       integer,
    tipo_pbm                         integer DEFAULT 0,
    nr_cartao_pbm                    varchar(30),
    cd_projeto_pbm                   varchar(20),
    nsu_vnd                          varchar(30),
    protocolo_merck                  varchar(30),
    validade_merck                   date,
    tipo_venda_fidelize              integer,
    comunica_api_parceiro            integer,
    nome_desconto_parceiro           varchar(60),
    cpf_desconto_parceiro            varchar(14),
    uid_plataforma_beltaro           varchar(40),
    utiliza_desc_propz               integer,
    flag_solic_crm                   integer,
    flag_somente_desc_contrato       integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_orc)
);

CREATE TABLE IF NOT EXISTS est_orc_cpl (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint NOT NULL,
    cd_it                            integer NOT NULL,
    cd_prod                          bigint,
    cd_barra                         varchar(20),
    ds_usual                         varchar(120),
    qt                               numeric(15,4),
    vlr_it                           numeric(15,4),
    vlr_tot_it                       numeric(15,4),
    vlr_desc                         numeric(15,4),
    perc_desc                        numeric(15,4),
    perc_desc_min                    numeric(15,4),
    cd_tbl_desc                      integer,
    tp_tbl_desc                      integer,
    tipo_desconto                    integer,
    tipo_desconto_beltaro_promo      integer,
    tipo_desconto_beltaro_promo_item integer,
    vlr_praticado_promo              numeric(15,4),
    cd_vend_lib                      bigint,
    cd_vend_verba                    bigint,
    perc_desc_verba                  numeric(15,4),
    vlr_desc_verba                   numeric(15,4),
    vlr_frete_rat                    numeric(15,4),
    cd_medico_rec                    bigint,
    nr_protocolo_manipulado          varchar(30),
    flag_prod_kit                    integer,
    libera_vd_conv                   integer,
    venda_dependente                 integer,
    qtde_ponto_fidel                 numeric(15,4),
    nr_autr_pbm                      varchar(30),
    nr_autr_pbm_item                 varchar(30),
    id_campanha_pbm                  bigint,
    qt_aut_pbm                       numeric(15,4),
    vlr_pbm                          numeric(15,4),
    vlr_cliente                      numeric(15,4),
    vlr_it_autr_pbm                  numeric(15,4),
    PRIMARY KEY (cd_emp, cd_filial, cd_orc, cd_it)
);

-- Customers: columns read by frmCpfCliente (nm_fant) and written by clsClienteSimplificado
-- (frmCadastroSimplificado).
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS nm_fant text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cd_filial integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS sexo_cli integer;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS dt_nasc date;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS email text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cep text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS end_cli text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS numero text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS bairro text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS complemento text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS obs text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS cd_cid bigint;
-- Store-credit terms of a customer (F12 reads the instalment limit; duplicata reads sts_cred).
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS sts_cred integer DEFAULT 0;
CREATE TABLE IF NOT EXISTS rc_cli_crediario (
    cd_emp            integer NOT NULL,
    cd_cli            bigint NOT NULL,
    qtde_max_parc_vd  integer,
    vlr_min_parc      numeric(15,4),
    PRIMARY KEY (cd_emp, cd_cli)
);
CREATE OR REPLACE VIEW v_rc_cli_crediario AS
SELECT cr.cd_emp, cr.cd_cli, cr.qtde_max_parc_vd, cr.vlr_min_parc
  FROM rc_cli_crediario cr;
-- TE: the QR wallet's item category (QrBeltaroApi.BuscaDescricaoCategoria) joins the category tree by company and category.
ALTER TABLE est_arv_merc_categoria ADD COLUMN IF NOT EXISTS cd_emp integer;
ALTER TABLE est_arv_merc_categoria_sub ADD COLUMN IF NOT EXISTS cd_emp integer;
ALTER TABLE est_arv_merc_categoria_sub ADD COLUMN IF NOT EXISTS cd_arv_merc_categ integer;
-- PR: Consignet payroll agreements (ApiConsignet: the servant's registration and the agreement's id there).
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS id_consignet text;
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS senha_consignet text;
ALTER TABLE rc_cli_conv ADD COLUMN IF NOT EXISTS id_consignet text;
CREATE TABLE IF NOT EXISTS rc_cli_conv_rc_cli (
    cd_emp      integer NOT NULL,
    cd_cli      bigint NOT NULL,
    cd_conv     bigint NOT NULL,
    matricula   text,
    PRIMARY KEY (cd_emp, cd_cli, cd_conv)
);
-- PR: ReShop sends each sale line's total as sold (ApiReShop.EnviaDadosProcessaOperacao).
ALTER TABLE pdv_vd_it ADD COLUMN IF NOT EXISTS tot_it numeric(15,4);
-- A4: the central server's database (stubs/Servidores/OrcamentoSRV.cs runs there the SQL the PDV sends, under the
-- SQL Server names the PDV uses): crediário debits and their settlements, store-credit notes (NCC).
CREATE SCHEMA IF NOT EXISTS dbo;
-- SQL Server compares a datetime with a number of days since 1900-01-01 (DT_VENCTO > 0).
CREATE OR REPLACE FUNCTION dt_maior_dias(timestamp, integer) RETURNS boolean LANGUAGE sql IMMUTABLE
  AS 'SELECT $1 > timestamp ''1900-01-01'' + $2 * interval ''1 day''';
DO $$ BEGIN CREATE OPERATOR > (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = dt_maior_dias);
  EXCEPTION WHEN duplicate_function THEN NULL; END $$;
CREATE TABLE IF NOT EXISTS rc_deb (
    cd_emp        integer NOT NULL,
    cd_rc_deb     integer NOT NULL,
    cd_filial     integer,
    cd_cli        bigint,
    nr_fatura     text,
    parcela       integer DEFAULT 1,
    dt_lancto     timestamp,
    dt_vencto     timestamp,
    vlr_liquido   numeric(15,2),
    vlr_encargos  numeric(15,2) DEFAULT 0,
    vlr_desc      numeric(15,2) DEFAULT 0,
    nr_doc        text,
    PRIMARY KEY (cd_emp, cd_rc_deb)
);
CREATE TABLE IF NOT EXISTS rc_deb_pgto (
    cd_ctr_pgto     serial PRIMARY KEY,
    cd_emp          integer,
    cd_filial       integer,
    hash_protocolo  text,
    dt_pag          date,
    vlr_pgto        numeric(15,2),
    st_estorno      integer DEFAULT 0,
    cd_usu_estorno  integer,
    hist_estorno    text
);
CREATE TABLE IF NOT EXISTS rc_deb_pgto_cred (cd_ctr_pgto integer, cd_doc integer, vl_pgto numeric(15,2), cd_usu integer);
CREATE TABLE IF NOT EXISTS rc_deb_pgto_it (cd_ctr_pgto integer, cd_emp integer, cd_rc_deb integer, vlr_pago numeric(15,2));
-- Open debits of a customer (clsFaturasWS.getFaturas): what each debit still owes after the settlements not reversed.
CREATE OR REPLACE FUNCTION ufd_rc_deb_cli_pdv(p_emp integer, p_cli integer, p_filial integer)
RETURNS TABLE (cd_emp integer, cd_filial integer, cd_rc_deb integer, nr_fatura text, cd_cli bigint, dt_lancto timestamp,
  dt_fecha timestamp, dt_vencto timestamp, dt_prorrog timestamp, dt_pag timestamp, juros_pagos_ant numeric, juros_pagos_amort numeric,
  parcela integer, vlr_liquido numeric, vlr_encargos numeric, vlr_total numeric, ds_tp_lanc text, cd_cx integer, tp_reg integer,
  parc_com_pgto integer, amort_juros numeric, vlr_desc numeric, nr_doc text, perc_desc_pontual numeric, tp_perc_desc integer)
LANGUAGE sql AS $$
  SELECT d.cd_emp, d.cd_filial, d.cd_rc_deb, d.nr_fatura, d.cd_cli, d.dt_lancto, NULL::timestamp, d.dt_vencto, NULL::timestamp,
         NULL::timestamp, 0::numeric, 0::numeric, d.parcela, s.saldo, d.vlr_encargos, s.saldo + d.vlr_encargos - d.vlr_desc, 'FATURA',
         0, 0, 0, 0::numeric, d.vlr_desc, d.nr_doc, 0::numeric, 0
    FROM rc_deb d
   CROSS JOIN LATERAL (SELECT d.vlr_liquido - COALESCE((SELECT sum(i.vlr_pago) FROM rc_deb_pgto_it i JOIN rc_deb_pgto p ON p.cd_ctr_pgto = i.cd_ctr_pgto
                        WHERE p.st_estorno = 0 AND i.cd_emp = d.cd_emp AND i.cd_rc_deb = d.cd_rc_deb), 0) AS saldo) s
   WHERE d.cd_emp = p_emp AND d.cd_cli = p_cli AND (p_filial = 0 OR d.cd_filial = p_filial)
$$;
-- Currencies a debit may be paid with, as XML; none recorded means any.
CREATE OR REPLACE FUNCTION dbo.ufd_rc_deb_cli_pdv_moedas_xml(p_emp integer, p_filial integer, p_deb integer) RETURNS text
  LANGUAGE sql AS 'SELECT NULL::text';
-- A settlement found by its code (opcao 0) or protocol (1), one row per currency received (frmEstornoFatura).
CREATE OR REPLACE FUNCTION p_localiza_baixa(p_cod text, p_opcao integer)
RETURNS TABLE (rz_cli text, cd_cli bigint, cd_ctr_pgto integer, dt_pag date, prot_atend_no_crypt text, cd_doc integer, vl_pgto numeric)
LANGUAGE sql AS $$
  SELECT c.rz_cli, d.cd_cli, p.cd_ctr_pgto, p.dt_pag, p.hash_protocolo, r.cd_doc, r.vl_pgto
    FROM rc_deb_pgto p
    JOIN rc_deb_pgto_cred r ON r.cd_ctr_pgto = p.cd_ctr_pgto
    JOIN rc_deb d ON (d.cd_emp, d.cd_rc_deb) = (SELECT i.cd_emp, i.cd_rc_deb FROM rc_deb_pgto_it i WHERE i.cd_ctr_pgto = p.cd_ctr_pgto LIMIT 1)
    LEFT JOIN rc_cli c ON c.cd_emp = d.cd_emp AND c.cd_cli = d.cd_cli
   WHERE p.st_estorno = 0 AND CASE WHEN p_opcao = 0 THEN p.cd_ctr_pgto::text = p_cod ELSE p.hash_protocolo = p_cod END
$$;
-- The central server's view of its crediário customers (its search path starts at dbo, as SQL Server's does).
CREATE OR REPLACE VIEW dbo.v_rc_cli_crediario AS
SELECT cr.cd_emp, cr.cd_cli, cr.qtde_max_parc_vd, cr.vlr_min_parc, c.rz_cli
  FROM rc_cli_crediario cr LEFT JOIN rc_cli c ON c.cd_emp = cr.cd_emp AND c.cd_cli = cr.cd_cli;
-- Store-credit notes kept by the central server (OpenCashBack's NCC, vouchers).
CREATE TABLE IF NOT EXISTS pdv_vd_dev_ncc (
    cd_ctr_ncc  numeric(15,0) PRIMARY KEY,
    cd_emp      integer,
    cd_filial   integer,
    vlr_ncc     numeric(15,4),
    cd_usu      bigint,
    sts_ncc     integer,
    tipo_ncc    integer,
    cd_cli      bigint,
    dt_cad      date
);
CREATE OR REPLACE VIEW v_pdv_vd_dev_ncc AS
SELECT n.*, f.nm_fant FROM pdv_vd_dev_ncc n LEFT JOIN prc_filial f ON f.cd_emp = n.cd_emp AND f.cd_filial = n.cd_filial;
-- A4: the till's side of an invoice receipt (clsOrcSVR.ConfirmaBaixaFatura, clsFaturasWS.EmiteComprovanteRecebimento):
-- the non-fiscal receipt with each invoice (tp_reg 0) or instalment (tp_reg 1) it pays.
CREATE OR REPLACE VIEW v_recebimento_crediario AS
SELECT c.cd_emp, c.cd_filial, c.cd_cx, c.cd_ctr, c.dt_cupom, c.st_cupom, c.nr_coo, c.cd_cli, c.cd_usu, c.hash_protocolo,
       c.vlr_to_cupom AS vlr_tot_cupom, COALESCE(c.vlr_dinh, 0) AS vlr_dinh, COALESCE(c.vlr_chqs, 0) AS vlr_chqs,
       COALESCE(c.vlr_cartao, 0) AS vlr_cartao, r.tp_reg, r.parcela_id, r.parcela_vlr, r.parcela_vlr_cred, r.dt_vencto, r.nrfatura,
       r.vlr_desc, r.vlrjuros, r.fatura_vlr, r.fatura_vlr_cred, r.filial_origem, r.cd_ctr_pgto, r.vlr_pago, r.vlr_pago_parc
  FROM pdv_cupom_nao_fiscal c
  JOIN (SELECT cd_emp, cd_filial, cd_cx, cd_ctr, 0 AS tp_reg, cd_rc_deb AS parcela_id, 0 AS parcela_vlr, 0 AS parcela_vlr_cred, dt_vencto,
               nrfatura, COALESCE(vlrdesconto, 0) AS vlr_desc, COALESCE(vlrjuros, 0) AS vlrjuros, vlrtotal AS fatura_vlr,
               COALESCE(vlr_pago, 0) AS fatura_vlr_cred, filial_origem, cd_ctr_pgto, COALESCE(vlr_pago, 0) AS vlr_pago, 0 AS vlr_pago_parc
          FROM pdv_cupom_nao_fiscal_rec_fatura
        UNION ALL
        SELECT cd_emp, cd_filial, cd_cx, cd_ctr, 1, cd_ctr_parc, vlr_parc, COALESCE(vlr_pago, 0), NULL, cd_ctr_parc::text, 0, 0, 0, 0,
               cd_filial, cd_ctr_pgto, 0, COALESCE(vlr_pago, 0)
          FROM pdv_cupom_nao_fiscal_rec_parc_cred) r
    ON r.cd_emp = c.cd_emp AND r.cd_filial = c.cd_filial AND r.cd_cx = c.cd_cx AND r.cd_ctr = c.cd_ctr;

-- C4: SuperTroco integration (PersistenciaDB/SuperTroco): the service per branch, its login MID and the purchase per sale.
CREATE TABLE IF NOT EXISTS glb_integra_super_troco (
    cd_integra_super_troco           bigint PRIMARY KEY,
    status                           integer,
    flag_habilitado                  integer,
    operacao_troco                   integer,
    operacao_outros_meios_pgto       integer,
    cd_forn_super_troco              bigint,
    timeout_comunicacao              bigint,
    url_comunicacao                  text,
    pin_controle_super_troco         text,
    usuario_super_troco              text,
    senha_super_troco                text,
    oferta_pinpad                    integer,
    alerta_cancelamento              integer
);
CREATE TABLE IF NOT EXISTS glb_integra_super_troco_filial (
    cd_integra_super_troco           bigint NOT NULL,
    cd_filial                        integer NOT NULL,
    PRIMARY KEY (cd_integra_super_troco, cd_filial)
);
CREATE TABLE IF NOT EXISTS glb_integra_super_troco_autentica (
    mid                              text,
    dt_hr_expira                     timestamp
);
CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_super_troco (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_ctr                           bigint NOT NULL,
    cd_cx                            integer NOT NULL,
    cd_forn                          bigint,
    cd_integra_super_troco           bigint,
    cd_vd                            bigint,
    cupom_imp                        text,
    nsu_pdv                          text,
    nsu_pdv_cancela                  text,
    cupom_imp_cancela                text,
    nr_ecf                           bigint,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);
-- D4: session of a PBM quote (frmVendas.CarregarOrcamento: DermaClub, Interno; ListaPbmItem.CarregaDoOrcamento: concentrator v2).
CREATE TABLE IF NOT EXISTS est_orc_pbm (
    cd_emp          integer NOT NULL,
    cd_filial       integer NOT NULL,
    cd_orc          bigint NOT NULL,
    id_terminal     varchar(20),
    nsu_req         varchar(30),
    numero_sessao   varchar(40),
    cd_projeto_ext  integer,
    cgc_cpf         varchar(14),
    PRIMARY KEY (cd_emp, cd_filial, cd_orc)
);

-- M4: PosConnect (Integracoes/PosConnect): the branch's account and key, its POS terminals per till, each order sent
-- for a sale; NetPoints; LGPD consent (Integracoes/AceiteLGPD, frmVendas.ConsultarClienteLGPD): the customer's answer and its log.
CREATE TABLE IF NOT EXISTS pos_connect_configuracao (
    cd_filial                integer NOT NULL PRIMARY KEY,
    chave_privada            text,
    url_comunicacao          text,
    id_conta                 text,
    tipo_integracao          integer,
    tempo_confirmacao_venda  integer
);
CREATE TABLE IF NOT EXISTS pos_connect_terminal (
    cd_filial     integer NOT NULL,
    numero_serie  text NOT NULL,
    descricao     text,
    terminal_pdv  integer,
    status        integer,
    PRIMARY KEY (cd_filial, numero_serie)
);
CREATE TABLE IF NOT EXISTS pdv_vd_pos_connect_pedido_pagamento (
    cd_emp                     integer NOT NULL,
    cd_filial                  integer NOT NULL,
    cd_vd                      bigint NOT NULL,
    id_pedido_pos_connect      text NOT NULL,
    dt_envio_pedido            timestamp,
    status_pedido_pos_connect  text,
    id_pagamento_pos_connect   text,
    nsu                        text,
    tipo_transacao             text,
    cd_autorizacao_bandeira    text,
    qtd_parcelas               integer,
    numero_serie_terminal_pos  text,
    nm_bandeira                text,
    nm_portador_cartao         text,
    valor_pago                 numeric(15,4),
    status_pagamento           text,
    dt_hr_pagamento            timestamp,
    PRIMARY KEY (cd_emp, cd_filial, cd_vd, id_pedido_pos_connect)
);
-- NetPoints points exchange (WS/clsNetPoints): the customer whose points pay the sale, the partner's product codes.
ALTER TABLE pdv_vd ADD COLUMN IF NOT EXISTS cd_cli_troca_fidel bigint;
CREATE TABLE IF NOT EXISTS rc_cli_fideli_pontos_est_prod_para_troca (
    cd_emp            integer NOT NULL,
    cd_prod           bigint NOT NULL,
    cd_prod_parceiro  integer,
    PRIMARY KEY (cd_emp, cd_prod)
);
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS aceite_lgpd integer;
CREATE TABLE IF NOT EXISTS pdv_aceite_lgpd_rc_cli (
    cd_filial          integer NOT NULL,
    cd_cli             bigint NOT NULL,
    cd_ctr             integer NOT NULL,
    cd_cx              integer,
    aceite_lgpd        integer,
    dt_hr_aceite_lgpd  timestamp,
    documento_aceite   text,
    cd_usu             bigint,
    vs_pdv             text,
    flag_consolidado   integer,
    PRIMARY KEY (cd_filial, cd_cli, cd_ctr)
);
CREATE TABLE IF NOT EXISTS glb_config_ignora_aceite_lgpd_cli (
    cd_cli                        bigint NOT NULL,
    cd_config_ignora_aceite_lgpd  integer NOT NULL,
    PRIMARY KEY (cd_cli, cd_config_ignora_aceite_lgpd)
);
CREATE TABLE IF NOT EXISTS glb_config_ignora_aceite_lgpd_conv (
    cd_conv                       bigint NOT NULL,
    cd_config_ignora_aceite_lgpd  integer NOT NULL,
    PRIMARY KEY (cd_conv, cd_config_ignora_aceite_lgpd)
);

-- B4: Farmácia Popular order data that clsWSFarmaPop reads from the quote (request code, seller login, phone).
ALTER TABLE est_orc ADD COLUMN IF NOT EXISTS cd_sol_pbm varchar(30);
ALTER TABLE est_orc ADD COLUMN IF NOT EXISTS usu_nm_farm_popular varchar(60);
ALTER TABLE est_orc ADD COLUMN IF NOT EXISTS usu_sh_farm_popular varchar(60);
ALTER TABLE est_orc ADD COLUMN IF NOT EXISTS fone_cli varchar(20);
-- C4: CRM Bônus customer data of a quote/tele-sales order and of a PDV sale (CrmBonusDadosVendaController).
CREATE TABLE IF NOT EXISTS est_orc_cpl_crm_bonus (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_orc                           bigint,
    cd_ped_televd                    bigint,
    user_id_cliente                  text,
    utilizou_pin_master              integer,
    id_campanha                      bigint,
    cgc_cpf                          text,
    celular_cli                      text,
    nome_cliente                     text,
    email_cli                        text,
    dt_nasc_cli                      date
);
CREATE TABLE IF NOT EXISTS pdv_vd_cpl_crm_bonus (
    cd_emp                           integer NOT NULL,
    cd_filial                        integer NOT NULL,
    cd_vd                            bigint NOT NULL,
    cd_cx                            integer NOT NULL,
    cgc_cpf                          text,
    celular_cli                      text,
    nome_cliente                     text,
    email_cli                        text,
    dt_nasc_cli                      date,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_vd)
);
-- C4: the Plataforma Beltaro reads a product's group by company (PlataformaBeltaroDadosVendaController.RetornaGrupoAndFabricante).
ALTER TABLE est_arv_merc_linha ADD COLUMN IF NOT EXISTS cd_emp integer;
-- D4: agreements paid only by TEF through a card administrator (frmFinalizaVenda F7 refuses their internal receipt).
CREATE TABLE IF NOT EXISTS rc_adm_cartao_rc_cli_conv (
    cd_emp      integer NOT NULL,
    cd_adm      bigint NOT NULL,
    cd_conv     bigint NOT NULL,
    PRIMARY KEY (cd_emp, cd_adm, cd_conv)
);
-- A4: cheques of a non-fiscal receipt as the invoice settlement sends them to the central server.
ALTER TABLE pdv_cupom_nao_fiscal_chqs ADD COLUMN IF NOT EXISTS c3_chq integer;
CREATE OR REPLACE VIEW v_cupomnaofiscal_cheque AS
SELECT q.cd_emp, q.cd_filial, q.cd_cx, q.cd_ctr, c.dt_cupom, q.dt_vencto, q.nr_chq, q.c3_chq, q.ano_chq, q.cd_bc_chq AS cd_bc,
       q.ag_chq, q.nr_cnt_chq, q.vlr_chq, q.cpf_cgc_emi AS cgc_emi, q.nm_emi, q.fone_emi, q.cmc7_chq
  FROM pdv_cupom_nao_fiscal_chqs q
  JOIN pdv_cupom_nao_fiscal c ON c.cd_emp = q.cd_emp AND c.cd_filial = q.cd_filial AND c.cd_cx = q.cd_cx AND c.cd_ctr = q.cd_ctr;

-- I20: objects that the sale screen's jobs query (discounts by job title and "verba", merging budgets, discount hub,
-- DermaClub, PBM customers, crediário slip, loyalty card types).
-- Discount by job title (Ctrl+Shift+C): the discount of the approving user's job title (fp_func.cd_func_usu -> cd_cargo)
-- for the product (cd_prod) or for every product (cd_prod 0), in the branch or in every branch (cd_filial 0); the row
-- for the product comes first (tp_nivel_perc 1 = product, 0 = all products).
CREATE TABLE IF NOT EXISTS est_prod_desc_cargo (
    cd_emp              integer NOT NULL,
    cd_tbl_desc_cargo   integer NOT NULL,
    cd_cargo            integer NOT NULL,
    cd_filial           integer NOT NULL DEFAULT 0,
    cd_prod             bigint NOT NULL DEFAULT 0,
    perc_desc           numeric(15,4) NOT NULL,
    PRIMARY KEY (cd_emp, cd_tbl_desc_cargo)
);
CREATE OR REPLACE FUNCTION ufd_est_prod_desc_funcionario_cargo(p_cd_emp integer, p_cd_filial integer, p_cd_prod bigint, p_cd_usu bigint)
RETURNS TABLE (cd_tbl_desc_cargo integer, tp_nivel_perc integer, perc_desc numeric)
LANGUAGE sql STABLE AS $$
SELECT d.cd_tbl_desc_cargo, CASE WHEN d.cd_prod = p_cd_prod THEN 1 ELSE 0 END, d.perc_desc
  FROM fp_func f
 INNER JOIN est_prod_desc_cargo d ON d.cd_emp = f.cd_emp AND d.cd_cargo = f.cd_cargo
 WHERE f.cd_emp = p_cd_emp AND f.cd_func_usu = p_cd_usu AND COALESCE(f.sts_fun, 0) = 0
   AND d.cd_filial IN (0, p_cd_filial) AND d.cd_prod IN (0, p_cd_prod)
 ORDER BY d.cd_prod DESC, d.cd_filial DESC
 LIMIT 1
$$;
-- Dotz points of each product of a sale (Cliente.getPontosIntegracaoDotz): one point a real of the items' net value, no extra points.
CREATE OR REPLACE FUNCTION ufd_est_prod_tbl_fidel_externo(p_cd_filial integer, p_cd_vd bigint)
RETURNS TABLE (cd_prod bigint, pontos_normais numeric, pontos_extra numeric)
LANGUAGE sql STABLE AS $$
SELECT i.cd_prod, floor(sum(i.vlr_liq_it)), 0::numeric
  FROM pdv_vd_it i
 WHERE i.cd_filial = p_cd_filial AND i.cd_vd = p_cd_vd AND i.st_it IS DISTINCT FROM 2
 GROUP BY i.cd_prod
$$;
-- "Verba" discounts given per terminal (frmVendas.DeleteTempDescontoVerba clears the terminal's rows).
CREATE TABLE IF NOT EXISTS prc_filial_verba_desc_controle (
    cd_emp       integer NOT NULL,
    cd_filial    integer NOT NULL,
    hostname     varchar(100) NOT NULL,
    cd_prod      bigint NOT NULL,
    perc_desc    numeric(15,4),
    cd_usu       bigint,
    PRIMARY KEY (cd_emp, cd_filial, hostname, cd_prod)
);
-- M (frmMesclaOrcamentos): merges the budgets listed (the first one gives the header: customer, seller, payment) into a
-- new pending budget with every item renumbered in list order; the merged budgets are cancelled. Returns the new number.
CREATE OR REPLACE FUNCTION f_mesclar_orcamentos(p_cd_emp integer, p_cd_filial integer, p_orcs text) RETURNS bigint
LANGUAGE plpgsql AS $$
DECLARE
    v_orcs bigint[] := string_to_array(replace(p_orcs, ' ', ''), ',')::bigint[];
    v_novo bigint;
BEGIN
    IF (SELECT count(*) FROM est_orc WHERE cd_emp = p_cd_emp AND cd_filial = p_cd_filial AND cd_orc = ANY (v_orcs)
           AND sts_orc IN ('0', '3')) < 2 THEN
        RAISE EXCEPTION 'Orçamentos % não encontrados ou já baixados.', p_orcs;
    END IF;
    SELECT COALESCE(max(cd_orc), 0) + 1 INTO v_novo FROM est_orc WHERE cd_emp = p_cd_emp AND cd_filial = p_cd_filial;
    INSERT INTO est_orc
    SELECT (jsonb_populate_record(NULL::est_orc, to_jsonb(o) || jsonb_build_object('cd_orc', v_novo, 'sts_orc', '0',
            'vlr_prod', (SELECT sum(COALESCE(x.vlr_prod, 0)) FROM est_orc x
                          WHERE x.cd_emp = p_cd_emp AND x.cd_filial = p_cd_filial AND x.cd_orc = ANY (v_orcs))))).*
      FROM est_orc o WHERE o.cd_emp = p_cd_emp AND o.cd_filial = p_cd_filial AND o.cd_orc = v_orcs[1];
    INSERT INTO est_orc_cpl
    SELECT (jsonb_populate_record(NULL::est_orc_cpl, to_jsonb(i) || jsonb_build_object('cd_orc', v_novo,
            'cd_it', row_number() OVER (ORDER BY a.ord, i.cd_it)))).*
      FROM est_orc_cpl i
     INNER JOIN unnest(v_orcs) WITH ORDINALITY a(cd_orc, ord) ON a.cd_orc = i.cd_orc
     WHERE i.cd_emp = p_cd_emp AND i.cd_filial = p_cd_filial;
    UPDATE est_orc SET sts_orc = '2' WHERE cd_emp = p_cd_emp AND cd_filial = p_cd_filial AND cd_orc = ANY (v_orcs);
    RETURN v_novo;
END
$$;
-- Discount hub (Ctrl+Shift+H): the partner's API address, its identifier there and whether the customer must be
-- registered (0 optional, 2 required).
ALTER TABLE glb_parceiro ADD COLUMN IF NOT EXISTS endpoint_parceiro text;
ALTER TABLE glb_parceiro ADD COLUMN IF NOT EXISTS cd_identificador text;
ALTER TABLE glb_parceiro ADD COLUMN IF NOT EXISTS exige_cadastro integer DEFAULT 0;
-- DermaClub and PBM programmes (Shift+F7, frmPopupPBM, Venda.ObtenhaListaDeItensDaVendaDermaClub): a project (its id at
-- the concentrator, cd_projeto_ext), its products and the agreements it runs under; products sold under an agreement;
-- the agreement's instructions and whether it is enabled (conv_habilitado 0).
CREATE TABLE IF NOT EXISTS est_pbm_projeto (
    cd_emp          integer NOT NULL,
    cd_projeto      integer NOT NULL,
    ds_projeto      varchar(60),
    cd_projeto_ext  integer,
    PRIMARY KEY (cd_emp, cd_projeto)
);
CREATE TABLE IF NOT EXISTS est_pbm_projeto_est_prod (
    cd_emp      integer NOT NULL,
    cd_projeto  integer NOT NULL,
    cd_prod     bigint NOT NULL,
    PRIMARY KEY (cd_emp, cd_projeto, cd_prod)
);
CREATE TABLE IF NOT EXISTS est_pbm_projeto_rc_cli_conv (
    cd_emp      integer NOT NULL,
    cd_projeto  integer NOT NULL,
    cd_conv     bigint NOT NULL,
    PRIMARY KEY (cd_emp, cd_projeto, cd_conv)
);
CREATE TABLE IF NOT EXISTS est_prod_rc_cli_conv (
    cd_emp      integer NOT NULL,
    cd_prod     bigint NOT NULL,
    cd_conv     bigint NOT NULL,
    PRIMARY KEY (cd_emp, cd_prod, cd_conv)
);
ALTER TABLE rc_cli_conv ADD COLUMN IF NOT EXISTS conv_habilitado integer DEFAULT 0;
ALTER TABLE rc_cli_conv ADD COLUMN IF NOT EXISTS instrucoes text;
-- PBM sales (F7 option 2, Ctrl+Alt+P, Ctrl+Shift+F3; Cliente.GetClienteCliPbm): the enabled agreements whose customer
-- is a PBM (rot_conv_ext = enumTpConv); rot_conv_ext_auto_pdv 1 picks that customer without asking.
ALTER TABLE rc_cli ADD COLUMN IF NOT EXISTS rot_conv_ext_auto_pdv integer DEFAULT 0;
CREATE OR REPLACE VIEW v_rc_cli_conv_pbm AS
SELECT cc.cd_emp, c.cd_cli, c.rz_cli, cc.cd_conv, cc.ds_conv, c.rot_conv_ext, c.rot_conv_ext_auto_pdv
  FROM rc_cli_conv cc
 INNER JOIN rc_cli c ON c.cd_emp = cc.cd_emp AND c.cd_cli = cc.cd_cli
 WHERE COALESCE(c.rot_conv_ext, 0) <> 0 AND COALESCE(cc.conv_habilitado, 0) = 0 AND COALESCE(c.sts_cli, 0) = 0;
-- Crediário slip (Faturas.MontaComprovanteRecebimentoCrediario): one row per instalment of the sale, with the count
-- of instalments, the customer's print type (1 = one slip per instalment) and the branch's message; and the sale's items.
ALTER TABLE rc_cli_crediario ADD COLUMN IF NOT EXISTS tp_impressao integer DEFAULT 0;
ALTER TABLE prc_filial ADD COLUMN IF NOT EXISTS msg_venda_crediario text;
CREATE OR REPLACE VIEW v_pdv_vd_cred AS
SELECT v.cd_emp, v.cd_filial, v.cd_cx, v.cd_vd, v.dt_vd, v.nr_ecf, v.cd_cli, c.rz_cli,
       COALESCE(NULLIF(v.cgc_cpf, ''), c.cgc_cpf) AS cgc_cpf, v.nm_comprador, cr.nr_fatura, cr.cd_parc, cr.dt_parc, cr.vl_parc,
       count(*) OVER (PARTITION BY cr.cd_emp, cr.cd_filial, cr.cd_vd) AS qt_parc, COALESCE(cc.tp_impressao, 0) AS tp_impressao,
       f.msg_venda_crediario
  FROM pdv_vd_cred cr
 INNER JOIN pdv_vd v ON v.cd_emp = cr.cd_emp AND v.cd_filial = cr.cd_filial AND v.cd_vd = cr.cd_vd
  LEFT JOIN rc_cli c ON c.cd_emp = v.cd_emp AND c.cd_cli = v.cd_cli
  LEFT JOIN rc_cli_crediario cc ON cc.cd_emp = v.cd_emp AND cc.cd_cli = v.cd_cli
  LEFT JOIN prc_filial f ON f.cd_emp = v.cd_emp AND f.cd_filial = v.cd_filial;
CREATE OR REPLACE VIEW v_pdv_vd_cred_produtos AS
SELECT v.cd_emp, v.cd_filial, v.cd_cx, v.cd_vd, v.dt_vd, i.cd_it, i.st_it, i.cd_barras AS ean,
       COALESCE(NULLIF(i.ds_prod_vd, ''), p.ds_prod) AS ds_prod, i.cd_prod, i.qt_it, i.vlr_liq_it
  FROM pdv_vd v
 INNER JOIN pdv_vd_it i ON i.cd_emp = v.cd_emp AND i.cd_filial = v.cd_filial AND i.cd_vd = v.cd_vd
  LEFT JOIN est_prod p ON p.cd_emp = i.cd_emp AND p.cd_prod = i.cd_prod;
-- Loyalty card types of Beltaro Promo (Ctrl+N, clsFidelidade.GetTipoCartao); sts_tp_cartao '1' = active.
CREATE TABLE IF NOT EXISTS glb_tp_fidel_linxpromo (
    cd_emp             integer NOT NULL,
    cd_ctr             bigint NOT NULL,
    cd_tp_cartao       varchar(10),
    ds_tp_cartao       varchar(60),
    prefixo_tp_cartao  varchar(10),
    sts_tp_cartao      varchar(1) DEFAULT '1',
    PRIMARY KEY (cd_emp, cd_ctr)
);
-- A customer's loyalty cards (Ctrl+N: clsFidelidade.GravaCartaoFidelidade stores the card Beltaro Promo enrolled).
CREATE TABLE IF NOT EXISTS rc_cli_fideli_cartao (
    cd_emp                         integer NOT NULL,
    cd_cli                         bigint NOT NULL,
    nr_cartao                      text,
    nr_controle_cartao             serial,
    dt_cad                         date,
    cd_usu                         bigint,
    senha                          text,
    dt_fidelizacao                 date,
    sts_cartao                     integer,
    flag_fidelidade_beltaro_promo  text,
    cd_ctr_glb_tp_fidel_linxpromo  bigint
);
-- Columns that the code's SQL reads or writes and the tables above lacked (found checking every table and column the
-- SQL names): product flags (controlled, prescription, PMC control, merchandise line, MS registration), the barcode that
-- is the GTIN of the note, the tax regime of a tax code, the card transaction of a Beltaro BIN, OpenCashBack's cashback
-- earned.
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS flag_produto_controlado integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS flag_requer_receit integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS ctr_pmc integer DEFAULT 0;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS cd_arv_merc_linha integer;
ALTER TABLE est_prod ADD COLUMN IF NOT EXISTS nr_reg_ms varchar(20);
ALTER TABLE est_prod_cd_barra ADD COLUMN IF NOT EXISTS gtin integer DEFAULT 0;
ALTER TABLE est_trib ADD COLUMN IF NOT EXISTS tipo_regime_empresa integer;
ALTER TABLE pdv_vd_beltaro_integracao_bins ADD COLUMN IF NOT EXISTS cd_trn_tef integer;
ALTER TABLE pdv_vd_opencashback ADD COLUMN IF NOT EXISTS cashback_acumulado numeric(15,4);
-- I21: a gift voucher sold with Shift+P (ValePresente.RegistraInformacoesValePresente): its card and value per receipt.
CREATE TABLE IF NOT EXISTS pdv_cupom_nao_fiscal_cartao_beltaro_promo (
    cd_emp               integer NOT NULL,
    cd_filial            integer NOT NULL,
    cd_cx                integer NOT NULL,
    cd_ctr               bigint NOT NULL,
    dt_venda             date,
    cpf_cnpj             text,
    identificacao_cartao text,
    valor                numeric(15,4),
    cd_frm_pgto          integer,
    PRIMARY KEY (cd_emp, cd_filial, cd_cx, cd_ctr)
);
