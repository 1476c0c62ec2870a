/*
 * Registers AutoMapper maps between the ASPNETUSER entity and the user DTOs: read maps that
 * flatten the user, its unit, its enterprise and its permissions, and write maps that copy create,
 * approve, update and profile input back onto the entity. Everything sits in one static method
 * that writes into AutoMapper's static Mapper configuration. UserConfig must therefore run before
 * any Mapper.Map call for these type pairs. Each map first calls IgnoreAll and then names its
 * members one by one with ForMember. The ForMember list is therefore where a member is added to or
 * dropped from a map.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong.User;
using System;
using System.Linq;


namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Static holder with no fields of its own, so all the state it sets up lives in AutoMapper's
    /// static Mapper.
    /// </summary>
    public static class UserMapping
    {
        /// <summary>
        /// Builds every user-related map in a single pass. Each CreateMap call registers one
        /// source-to-destination pair, so calling this once at startup is enough for the whole
        /// process.
        /// </summary>
        public static void UserConfig()
        {
            // Read map for the full user view. Tinh gets a constant rather than a source value.
            // TenDonViTrucThuoc joins the unit code and name, so code "01" with name "Alpha" gives
            // "01 - Alpha". Permissions becomes the NAME of each PERMISSIONS entry. A null
            // LoaiTaiKhoan becomes 0. The unit and enterprise fields are read through the C_DON_VI
            // and C_DOANH_NGHIEP navigation properties.
            AutoMapper.Mapper.CreateMap<ASPNETUSER, UserInfo>()
                .IgnoreAll<ASPNETUSER, UserInfo>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.Username, mo => mo.MapFrom(src => src.UserName))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.Email, mo => mo.MapFrom(src => src.Email))
                .ForMember(des => des.Tinh, mo => mo.MapFrom(src => ""))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.NguoiTao))
                .ForMember(des => des.DienThoai, mo => mo.MapFrom(src => src.PhoneNumber))
                .ForMember(des => des.NgayTao, mo => mo.MapFrom(src => src.CreatedDate))
                .ForMember(des => des.DonViTrucThuoc, mo => mo.MapFrom(src => src.DON_VI_ID))
                .ForMember(des => des.TenDonViTrucThuoc, mo => mo.MapFrom(src => src.C_DON_VI.MA_DON_VI + " - " + src.C_DON_VI.TEN_DON_VI))
                .ForMember(des => des.TenDonVi, mo => mo.MapFrom(src => src.C_DON_VI.TEN_DON_VI))
                .ForMember(des => des.Permissions, mo => mo.MapFrom(src => src.PERMISSIONS.Select(x => x.NAME)))
                .ForMember(des => des.DeletedDate, mo => mo.MapFrom(src => src.DeletedDate))
                .ForMember(des => des.TrangThai, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.ChucDanh, mo => mo.MapFrom(src => src.ChucDanh))
                .ForMember(des => des.LoaiTaiKhoan, mo => mo.MapFrom(src => src.LoaiTaiKhoan == null ? 0 : src.LoaiTaiKhoan))
                .ForMember(des => des.EmailDN, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.EMAIL))
                .ForMember(des => des.TenDoanhNghiep, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP))
                .ForMember(des => des.DoanhNghiepId, mo => mo.MapFrom(src => src.DoanhNghiepId));
            AutoMapper.Mapper.CreateMap<ASPNETUSER, UserDTOSelect>()
                .IgnoreAll<ASPNETUSER, UserDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom<int>(src => src.Id))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.UserName + " - " + src.FullName))
                .ForMember(des => des.Username, mo => mo.MapFrom<string>(src => src.UserName))
                .ForMember(des => des.Fullname, mo => mo.MapFrom(src => src.FullName));
            //Mapping for UserCreate
            Mapper.CreateMap<UserCreate, ASPNETUSER>()
                .IgnoreAll<UserCreate, ASPNETUSER>()
                .ForMember(des => des.UserName, mo => mo.MapFrom(src => src.Username))
                .ForMember(des => des.LowerUserName, mo => mo.MapFrom(src => src.Username.ToLower()))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.DateOfBirth, mo => mo.MapFrom(src => src.DateOfBirth))
                .ForMember(des => des.Email, mo => mo.MapFrom(src => src.Email))
                .ForMember(des => des.EmailConfirmed, mo => mo.MapFrom(src => !string.IsNullOrEmpty(src.Email)))
                .ForMember(des => des.PasswordHash, mo => mo.MapFrom(src => src.Password))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.DonViTrucThuoc))
                .ForMember(des => des.DoanhNghiepId, mo => mo.MapFrom(src => src.DoanhNghiepId))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.NguoiTao))
                .ForMember(des => des.ChucDanh, mo => mo.MapFrom(src => src.ChucDanh))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TrangThai))
                .ForMember(des => des.PasswordHash, mo => mo.MapFrom(src => src.Password))
                .ForMember(des => des.PhoneNumber, mo => mo.MapFrom(src => src.DienThoai))
                .ForMember(des => des.LoaiTaiKhoan, mo => mo.MapFrom(src => src.LoaiTaiKhoan))
                .ForMember(des => des.CreatedDate, mo => mo.MapFrom(src => src.NgayTao));
            // Reverse map that copies only Id back onto a UserCreate. The UserApprove map that
            // follows derives LowerUserName and EmailConfirmed the same way as UserCreate. It also
            // carries Id and ApprovedDate. The UserUpdate map lists neither LowerUserName nor
            // EmailConfirmed, so a changed UserName or Email is not reflected in them through that
            // map. The UserProfile map only lists Id, FullName, PhoneNumber, Email and AVATAR.
            Mapper.CreateMap<ASPNETUSER, UserCreate>()
                .IgnoreAll<ASPNETUSER, UserCreate>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id));
            //Mapping for User Approve
            Mapper.CreateMap<UserApprove, ASPNETUSER>()
                .IgnoreAll<UserApprove, ASPNETUSER>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.UserName, mo => mo.MapFrom(src => src.Username))
                .ForMember(des => des.LowerUserName, mo => mo.MapFrom(src => src.Username.ToLower()))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.DateOfBirth, mo => mo.MapFrom(src => src.DateOfBirth))
                .ForMember(des => des.Email, mo => mo.MapFrom(src => src.Email))
                .ForMember(des => des.EmailConfirmed, mo => mo.MapFrom(src => !string.IsNullOrEmpty(src.Email)))
                .ForMember(des => des.PasswordHash, mo => mo.MapFrom(src => src.Password))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.DonViTrucThuoc))
                .ForMember(des => des.DoanhNghiepId, mo => mo.MapFrom(src => src.DoanhNghiepId))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.NguoiTao))
                .ForMember(des => des.ChucDanh, mo => mo.MapFrom(src => src.ChucDanh))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TrangThai))
                .ForMember(des => des.PasswordHash, mo => mo.MapFrom(src => src.Password))
                .ForMember(des => des.ApprovedDate, mo => mo.MapFrom(src => src.ApprovedDate))
                .ForMember(des => des.PhoneNumber, mo => mo.MapFrom(src => src.DienThoai));

            //Mapping for UserUpdate
            Mapper.CreateMap<UserUpdate, ASPNETUSER>()
                .IgnoreAll<UserUpdate, ASPNETUSER>()
                .ForMember(des => des.UserName, mo => mo.MapFrom(src => src.UserName))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.DateOfBirth, mo => mo.MapFrom(src => src.DateOfBirth))
                .ForMember(des => des.PhoneNumber, mo => mo.MapFrom(src => src.DienThoai))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TrangThai))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.NguoiTao))
                .ForMember(des => des.ChucDanh, mo => mo.MapFrom(src => src.ChucDanh))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.DonViTrucThuoc))
                .ForMember(des => des.PasswordHash, mo => mo.MapFrom(src => src.Password))
                .ForMember(des => des.Email, mo => mo.MapFrom(src => src.Email))
                .ForMember(des => des.LoaiTaiKhoan, mo => mo.MapFrom(src => src.LoaiTaiKhoan));
            //Mapping for UserProfile
            Mapper.CreateMap<UserProfile, ASPNETUSER>()
                .IgnoreAll<UserProfile, ASPNETUSER>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.PhoneNumber, mo => mo.MapFrom(src => src.PhoneNumber))
                .ForMember(des => des.Email, mo => mo.MapFrom(src => src.Email))
                .ForMember(des => des.AVATAR, mo => mo.MapFrom(src => src.Avatar));
            // Maps a user to a checkDoanhNghiep that carries nothing but the user's DoanhNghiepId.
            Mapper.CreateMap<ASPNETUSER, checkDoanhNghiep>()
                .IgnoreAll<ASPNETUSER, checkDoanhNghiep>()
                .ForMember(des => des.DoanhNghiepId, mo => mo.MapFrom(src => src.DoanhNghiepId));
            // Enterprise-user listing map. Here DoanhNghiepId is read from C_DOANH_NGHIEP.ID
            // through the navigation property, not from the user's own DoanhNghiepId column as in
            // the other maps. The enterprise therefore has to be reachable from the user for that
            // value and TenDoanhNghiep to be filled. NgayDuyet comes from ApprovedDate.
            Mapper.CreateMap<ASPNETUSER, DoanhNghiepUserDTO>()
                .IgnoreAll<ASPNETUSER, DoanhNghiepUserDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.Username, mo => mo.MapFrom(src => src.UserName))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.NgayTao, mo => mo.MapFrom(src => src.CreatedDate))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.NguoiTao))
                .ForMember(des => des.TenDoanhNghiep, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP))
                .ForMember(des => des.DoanhNghiepId, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.ID))
                .ForMember(des => des.NgayDuyet, mo => mo.MapFrom(src => src.ApprovedDate));
            // Read counterpart of the UserProfile write map. It also fills DoanhNghiepId and
            // TEN_TAI_KHOAN (from UserName), which the write map does not list. Editing those two
            // on a profile and mapping it back therefore does not reach the entity through that
            // map.
            Mapper.CreateMap<ASPNETUSER, UserProfile>()
                .IgnoreAll<ASPNETUSER, UserProfile>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.FullName, mo => mo.MapFrom(src => src.FullName))
                .ForMember(des => des.PhoneNumber, mo => mo.MapFrom(src => src.PhoneNumber))
                .ForMember(des => des.Email, mo => mo.MapFrom(src => src.Email))
                .ForMember(des => des.DoanhNghiepId, mo => mo.MapFrom(src => src.DoanhNghiepId))
                .ForMember(des => des.Avatar, mo => mo.MapFrom(src => src.AVATAR))
                .ForMember(des => des.TEN_TAI_KHOAN, mo => mo.MapFrom(src => src.UserName));
            // Turns a PERMISSION into a select-list item keyed by NAME. Text uses DESCRIPTION and
            // falls back to NAME only when DESCRIPTION is null, so a permission named "X" with no
            // description shows "X".
            Mapper.CreateMap<PERMISSION, SelectListItem<string>>()
                .IgnoreAll<PERMISSION, SelectListItem<string>>()
                .ForMember(destination => destination.Value, mo => mo.MapFrom(source => source.NAME))
                .ForMember(destination => destination.Text, mo => mo.MapFrom(source => source.DESCRIPTION ?? source.NAME));
        }
    }
}
