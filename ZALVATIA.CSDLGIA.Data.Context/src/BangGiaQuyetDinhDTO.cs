namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public class D_DULIEU_BANGGIA_VLXD
    {
        public int DULIEU_BANGGIA_VLXD_ID { get; set; }
        public Nullable<int> LOAI_VAT_LIEU_ID { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public string TEN_VAT_LIEU { get; set; }
        public string DON_VI_TINH { get; set; }
        public string TEN_PHAN_LOAI_1 { get; set; }
        public string TEN_PHAN_LOAI_2 { get; set; }
        public string TEN_PHAN_LOAI_3 { get; set; }
        public string TEN_PHAN_LOAI_4 { get; set; }
        public Nullable<int> SAP_XEP { get; set; }
        public Nullable<int> CAP { get; set; }
        public Nullable<bool> LA_GIA_CHI_TIET { get; set; }
    
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
    
    public class D_DULIEU_BANGGIA_XLVCR
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> LOAI_DV_RAC_ID { get; set; }
        public string NOI_DUNG_THU { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<decimal> GIA_DB_TINH { get; set; }
        public Nullable<decimal> GIA_DB_HUYEN { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
    
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
    
    public class D_QUYETDINH_CONGBO
    {
        public int QUYETDINH_CONGBO_ID { get; set; }
        public Nullable<int> QUYETDINH_ID { get; set; }
        public Nullable<int> QUYETDINH_DUOC_CONGBO_ID { get; set; }
    
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH1 { get; set; }
    }
    
    public class FN_C_DIA_BAN_TINH_Result
    {
        public Nullable<int> ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public Nullable<int> CAUHINH_ID { get; set; }
        public string MA_DIA_BAN_TINH { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string TEN_DIA_BAN { get; set; }
        public string MA_DIA_BAN_CHA { get; set; }
        public Nullable<decimal> CAP { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public Nullable<System.DateTime> AP_DUNG_TU_NGAY { get; set; }
        public Nullable<System.DateTime> AP_DUNG_DEN_NGAY { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public string THUTU_PHANCAP { get; set; }
    }

    public class HI_BANGGIA_QUYETDINH
    {
        public HI_BANGGIA_QUYETDINH()
        {
            this.HI_CHITIET_BANGGIA = new HashSet<HI_CHITIET_BANGGIA>();
        }
    
        public int HI_BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> HI_BG_QUYETDINH_ID { get; set; }
        public Nullable<System.DateTime> NGAY_CAP_NHAT { get; set; }
        public Nullable<int> NGUOI_CAP_NHAT { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string NOI_DUNG { get; set; }
    
        public virtual ICollection<HI_CHITIET_BANGGIA> HI_CHITIET_BANGGIA { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
    
    public class HI_CHITIET_BANGGIA
    {
        public int HI_CHITIET_BANGGIA1 { get; set; }
        public Nullable<int> HI_BANGGIA_QUYETDINH_ID { get; set; }
        public string NOI_DUNG { get; set; }
        public string GIA_TRI_CU { get; set; }
        public string GIA_TRI_MOI { get; set; }
    
        public virtual HI_BANGGIA_QUYETDINH HI_BANGGIA_QUYETDINH { get; set; }
    }
    
    public class HOSO_C_COQUAN_BANHANH
    {
        public int ID { get; set; }
        public string TEN_COQUAN_BANHANH { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
    
    public class HOSO_C_LOAI
    {
        public int ID { get; set; }
        public string TEN_LOAI { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
    
    public class HOSO_C_TRANGTHAI
    {
        public int ID { get; set; }
        public string TEN_HS_TRANGTHAI { get; set; }
        public string MA { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
    
    public class HOSO_FILE_DINHKEM
    {
        public int ID { get; set; }
        public Nullable<int> HSVB_ID { get; set; }
        public string FILE_PATH { get; set; }
        public string FILE_EXT { get; set; }
        public string FILE_XTYPE { get; set; }
        public Nullable<long> FILE_LENGTH { get; set; }
        public string TEN_FILE_DINHKEM { get; set; }
        public string TOMTAT { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
        public virtual HOSO_VANBAN HOSO_VANBAN { get; set; }
    }
    
    public class HOSO_VANBAN
    {
        public HOSO_VANBAN()
        {
            this.C_FILE = new HashSet<C_FILE>();
            this.HOSO_FILE_DINHKEM = new HashSet<HOSO_FILE_DINHKEM>();
            this.KHUVUC_DD_BANGGIA = new HashSet<KHUVUC_DD_BANGGIA>();
            this.HOSO_VANBAN1 = new HashSet<HOSO_VANBAN>();
            this.HOSO_VANBAN_LIENQUAN = new HashSet<HOSO_VANBAN_LIENQUAN>();
            this.HOSO_VANBAN_LIENQUAN1 = new HashSet<HOSO_VANBAN_LIENQUAN>();
        }
    
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string SO_HSVB { get; set; }
        public string TEN_HSVB { get; set; }
        public Nullable<System.DateTime> NGAY_NHAN { get; set; }
        public string MA_CVQD { get; set; }
        public string COQUAN_BANHANH { get; set; }
        public Nullable<System.DateTime> NGAY_BANHANH { get; set; }
        public string NOIDUNG { get; set; }
        public Nullable<System.DateTime> HIEULUC_TUNGAY { get; set; }
        public Nullable<System.DateTime> HIEULUC_DENNGAY { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public Nullable<int> HSVB_TTBS { get; set; }
        public Nullable<int> LOAI_QUYET_DINH { get; set; }
        public string MOTA { get; set; }
        public string FILE_NAME { get; set; }
    
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual ICollection<C_FILE> C_FILE { get; set; }
        public virtual ICollection<HOSO_FILE_DINHKEM> HOSO_FILE_DINHKEM { get; set; }
        public virtual ICollection<KHUVUC_DD_BANGGIA> KHUVUC_DD_BANGGIA { get; set; }
        public virtual ICollection<HOSO_VANBAN> HOSO_VANBAN1 { get; set; }
        public virtual HOSO_VANBAN HOSO_VANBAN2 { get; set; }
        public virtual ICollection<HOSO_VANBAN_LIENQUAN> HOSO_VANBAN_LIENQUAN { get; set; }
        public virtual ICollection<HOSO_VANBAN_LIENQUAN> HOSO_VANBAN_LIENQUAN1 { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
    }
    
    public class HOSO_VANBAN_LIENQUAN
    {
        public int ID { get; set; }
        public Nullable<int> HSVB_ID_GOC { get; set; }
        public Nullable<int> HSVB_ID_LIENQUAN { get; set; }
    
        public virtual HOSO_VANBAN HOSO_VANBAN { get; set; }
        public virtual HOSO_VANBAN HOSO_VANBAN1 { get; set; }
    }
    
    public class HOSO_VANBAN_QLNN
    {
        public HOSO_VANBAN_QLNN()
        {
            this.C_FILE = new HashSet<C_FILE>();
        }
    
        public int ID { get; set; }
        public string SO_HSVB { get; set; }
        public string TEN_HSVB { get; set; }
        public Nullable<System.DateTime> HIEULUC_TUNGAY { get; set; }
        public Nullable<System.DateTime> HIEULUC_DENNGAY { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public string FILE_NAME { get; set; }
        public Nullable<int> LOAI_HSVB { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual ICollection<C_FILE> C_FILE { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
    
    public class IDENTITY_CLIENT
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string SecretKey { get; set; }
        public Nullable<decimal> ClientType { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<decimal> RefreshTokenLifeTime { get; set; }
        public string AllowedOrigin { get; set; }
    }
    
    public class IDENTITY_REFRESH_TOKEN
    {
        public string Id { get; set; }
        public string Identity { get; set; }
        public string ClientId { get; set; }
        public Nullable<System.DateTime> IssuedUtc { get; set; }
        public Nullable<System.DateTime> ExpiresUtc { get; set; }
        public string ProtectedTicket { get; set; }
    }
    
    public class INTE_BAT_DONG_SAN
    {
        public int ID { get; set; }
        public string TEN { get; set; }
        public string TINH { get; set; }
        public string HUYEN { get; set; }
        public string XA { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        public string THONG_SO_KY_THUAT { get; set; }
        public Nullable<bool> PHE_DUYET { get; set; }
        public string NGUON_THONG_TIN { get; set; }
        public Nullable<System.DateTime> NGAY_THU_THAP { get; set; }
    }
    
    public class INTE_HANG_HOA_DICH_VU
    {
        public int ID { get; set; }
        public string TEN { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        public string PHAN_LOAI { get; set; }
        public string THONG_SO_KY_THUAT { get; set; }
        public string NGUON_DU_LIEU { get; set; }
        public Nullable<bool> PHE_DUYET { get; set; }
        public Nullable<System.DateTime> NGAY_THU_THAP { get; set; }
    }
    
    public class KHUVUC_DD_BANGGIA
    {
        public int ID { get; set; }
        public Nullable<int> BANGGIA_ID { get; set; }
        public Nullable<int> KHUVUC_DD_ID { get; set; }
    
        public virtual KHUVUC_DD_HC KHUVUC_DD_HC { get; set; }
        public virtual HOSO_VANBAN HOSO_VANBAN { get; set; }
    }
    
    public class KHUVUC_DD_DIABAN
    {
        public int ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<int> KHUVUC_DD_ID { get; set; }
    
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual KHUVUC_DD_HC KHUVUC_DD_HC { get; set; }
    }
    
    public class KHUVUC_DD_HC
    {
        public KHUVUC_DD_HC()
        {
            this.KHUVUC_DD_BANGGIA = new HashSet<KHUVUC_DD_BANGGIA>();
            this.KHUVUC_DD_DIABAN = new HashSet<KHUVUC_DD_DIABAN>();
            this.KHUVUC_DD_HC1 = new HashSet<KHUVUC_DD_HC>();
        }
    
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public Nullable<int> KHUVUC_DD_ID_CHA { get; set; }
        public string TEN_KHUVUC_DD { get; set; }
        public string GHICHU { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public string MA_KHUVUC_DD { get; set; }
    
        public virtual ICollection<KHUVUC_DD_BANGGIA> KHUVUC_DD_BANGGIA { get; set; }
        public virtual ICollection<KHUVUC_DD_DIABAN> KHUVUC_DD_DIABAN { get; set; }
        public virtual ICollection<KHUVUC_DD_HC> KHUVUC_DD_HC1 { get; set; }
        public virtual KHUVUC_DD_HC KHUVUC_DD_HC2 { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
    }
    
    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ModuleList.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/ModuleList.xsd", IsNullable=false)]
    public class ModuleList {
        
        private Module[] moduleField;
        
        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public Module[] Module {
            get {
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }
    }
    
    [Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ModuleList.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/ModuleList.xsd", IsNullable=false)]
    public class Module {
        
        private string idField;
        
        private string nameField;
        
        private bool isNhapLieu;
        
        private byte isDonVi;
        
        private byte isPublic;
        
        private byte isLink;
        
        private string typeField;
        
        private string groupField;
        
        private bool isSeparator;
        
        private string viewField;
        
        private string viewModelField;
        
        private bool cacheField;
        
        private string[] privilegeField;
        
        private Module[] module1Field;
        
        public Module() {
            this.cacheField = false;
        }

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public bool IsNhapLieu {
            get {
                return this.isNhapLieu;
            }
            set {
                this.isNhapLieu = value;
            }
        }
        
        public byte IsDonVi {
            get {
                return this.isDonVi;
            }
            set {
                this.isDonVi = value;
            }
        }
        
        public byte IsPublic {
            get {
                return this.isPublic;
            }
            set {
                this.isPublic = value;
            }
        }
        
        public byte IsLink {
            get {
                return this.isLink;
            }
            set {
                this.isLink = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        public bool IsSeparator {
            get {
                return this.isSeparator;
            }
            set {
                this.isSeparator = value;
            }
        }
        
        public string View {
            get {
                return this.viewField;
            }
            set {
                this.viewField = value;
            }
        }
        
        public string ViewModel {
            get {
                return this.viewModelField;
            }
            set {
                this.viewModelField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Cache {
            get {
                return this.cacheField;
            }
            set {
                this.cacheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Privilege")]
        public string[] Privilege {
            get {
                return this.privilegeField;
            }
            set {
                this.privilegeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public Module[] Module1 {
            get {
                return this.module1Field;
            }
            set {
                this.module1Field = value;
            }
        }
    }

    public class PERMISSION
    {
        public PERMISSION()
        {
            ASPNETROLES = new HashSet<ASPNETROLE>();
            ASPNETUSERS = new HashSet<ASPNETUSER>();
        }

        public int ID { get; set; }
        public string NAME { get; set; }
        public string DESCRIPTION { get; set; }

        public virtual ICollection<ASPNETROLE> ASPNETROLES { get; set; }
        public virtual ICollection<ASPNETUSER> ASPNETUSERS { get; set; }
    }
    
    public class SP_GET_ALL_CAUHINH_BANGGIA_CHUNG_DOC_Result
    {
        public int ID { get; set; }
        public Nullable<int> CAUHINH_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public Nullable<int> NHOM_CHITIEU_ID_TINH { get; set; }
        public Nullable<int> LOAI_CHITIEU_ID_TINH { get; set; }
        public Nullable<int> DIA_BAN_ID_TINH { get; set; }
        public Nullable<int> KHUVUC_DD_ID_TINH { get; set; }
        public Nullable<int> NHOM_CHITIEU_ID { get; set; }
        public Nullable<int> NHOM_CHITIEU_ID_CHA { get; set; }
        public string MA_NHOM_CHITIEU { get; set; }
        public string TEN_NHOM_CHITIEU { get; set; }
        public string NHOM_GHICHU { get; set; }
        public Nullable<int> NHOM_STT { get; set; }
        public Nullable<bool> NHOM_TRANGTHAI { get; set; }
        public Nullable<int> DONVITINH_ID { get; set; }
        public string TEN_DON_VI_TINH { get; set; }
        public string TEN_COT_KVHC { get; set; }
        public string MA_COT_KVHC { get; set; }
        public Nullable<int> NHOM_STT_2_ORDER { get; set; }
        public Nullable<int> NHOM_SOLUONG_CON { get; set; }
        public Nullable<int> LOAI_NHOM_CHITIEU_ID { get; set; }
        public Nullable<int> LOAI_CHITIEU_ID { get; set; }
        public Nullable<int> LOAI_CHITIEU_ID_CHA { get; set; }
        public string MA_LOAI_CHITIEU { get; set; }
        public string TEN_LOAI_CHITIEU { get; set; }
        public string LOAI_GHICHU { get; set; }
        public Nullable<int> LOAI_STT { get; set; }
        public Nullable<bool> LOAI_TRANGTHAI { get; set; }
        public Nullable<int> LOAI_STT_2_ORDER { get; set; }
        public Nullable<int> LOAI_SOLUONG_CON { get; set; }
        public string MA_DIA_BAN_TINH { get; set; }
        public string TEN_DIA_BAN { get; set; }
        public string MA_DIA_BAN_CHA { get; set; }
        public Nullable<decimal> CAP { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public Nullable<System.DateTime> AP_DUNG_TU_NGAY { get; set; }
        public Nullable<System.DateTime> AP_DUNG_DEN_NGAY { get; set; }
        public Nullable<int> DIABAN_STT { get; set; }
        public Nullable<bool> DIABAN_TRANGTHAI { get; set; }
        public string DIABAN_STT_2_ORDER { get; set; }
        public Nullable<int> KHUVUC_DD_ID { get; set; }
        public Nullable<int> KHUVUC_DD_ID_CHA { get; set; }
        public string TEN_KHUVUC_DD { get; set; }
        public string MA_KHUVUC_DD { get; set; }
        public string KHUVUC_GHICHU { get; set; }
        public Nullable<bool> KHUVUC_TRANGTHAI { get; set; }
        public Nullable<int> KHUVUC_STT { get; set; }
        public Nullable<int> KHUVUC_STT_2_ORDER { get; set; }
        public Nullable<int> KHUVUC_SOLUONG_CON { get; set; }
    }
    
    public class SP_GET_BANGGIA_CHUNG_NGANG_GIA_Result
    {
        public int ID { get; set; }
        public Nullable<int> CAUHINH_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public Nullable<int> NHOM_CHITIEU_ID_TINH { get; set; }
        public Nullable<int> LOAI_CHITIEU_ID_TINH { get; set; }
        public Nullable<int> DIA_BAN_ID_TINH { get; set; }
        public Nullable<int> KHUVUC_DD_ID_TINH { get; set; }
        public Nullable<int> LOAIGIA_ID_TINH { get; set; }
        public Nullable<int> NGANG_STT { get; set; }
        public string TEN_LOAIGIA { get; set; }
        public Nullable<int> LOAIGIA_ID { get; set; }
        public Nullable<int> LOAIGIA_ID_CHA { get; set; }
        public Nullable<bool> DULIEU_SO { get; set; }
        public Nullable<int> DULIEU_REF_ID { get; set; }
        public Nullable<decimal> GIA_STT_2_ORDER { get; set; }
        public Nullable<int> GIA_SOLUONG_CON { get; set; }
        public int GIA_LEVEL { get; set; }
        public Nullable<int> BANGGIA_CHUNG_NGANG_GIA_ID { get; set; }
        public Nullable<decimal> GIATIEN { get; set; }
        public string GIATRI_REF_ID { get; set; }
        public string GIATRI_REF_NAME { get; set; }
        public string COMPONENT_NAME { get; set; }
        public string RefTitleOfNHOM_CHITIEU_ID_TINH { get; set; }
        public string RefTitleOfLOAI_CHITIEU_ID_TINH { get; set; }
        public string RefTitleOfDIA_BAN_ID_TINH { get; set; }
        public string RefTitleOfKHUVUC_DD_ID_TINH { get; set; }
        public string RefTitleOfLOAIGIA_ID_TINH { get; set; }
    }
}
