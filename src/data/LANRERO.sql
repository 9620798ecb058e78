-- The terminal's local database (data/LANRERO.sdf is made from this file when it does not exist yet).
create table cari (
    id integer primary key,
    fis_id int,
    cari_id int,
    unvan nvarchar(200),
    bakiye numeric(18,2),
    nakit numeric(18,2),
    bankKodu nvarchar(20),
    hesapKodu nvarchar(20),
    kredi_karti numeric(18,2),
    cekNo nvarchar(30),
    cekTarih datetime,
    cekVadeTarih datetime,
    cekTutar numeric(18,2),
    ziyaret bit default 0
);
create table urun (
    id integer primary key,
    fis_id int,
    satir_id int,
    urun nvarchar(200),
    lot_no nvarchar(50),
    miktar numeric(18,3),
    teslim_edildi bit default 0,
    teslim_edilme_zamani datetime
);
