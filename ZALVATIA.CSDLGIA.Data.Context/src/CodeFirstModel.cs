/*
 * Builds the EF6 model by reflection. Configure collects the entity types reachable from the
 * context's DbSet properties, then makes three passes: it sets each key, turns each reference
 * navigation into a required or optional relationship or ignores it, and ignores collections left
 * unpaired. The third pass reads the paired set that the second fills, so this order must hold.
 * Call reaches the typed fluent API by closing the private generic helpers Key, Ignore and Relate
 * over runtime types.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Code-first form of the database model, in place of the missing EDMX: every entity maps the
    /// table of its own name; its key is its first declared column; the n-th reference navigation
    /// named after its type (ASPNETUSER, ASPNETUSER1, ...) uses the n-th column that carries the
    /// principal's key name or its table's name + ID (towards the user tables: NGUOI* / *USER*
    /// columns; towards the same table: the *CHA* column), and pairs with the collection named
    /// after the dependent (C_X, C_X1, ...) on the other side.
    /// </summary>
    public static class CodeFirstModel
    {
        /// <summary>Foreign keys whose names follow none of the rules above: "Entity.Navigation" to column.</summary>
        private static readonly Dictionary<string, string> ForeignKeys = new Dictionary<string, string>
        {
            { "C_GIA_DAT.DAT_C_NHOM", "NHOM_DAT_ID" },
            { "D_BANGGIA_QUYETDINH_TDG.C_DON_VI", "DON_VI_TD_ID" },
            { "D_DULIEU_BANGGIA_TDG.TDG_C_PHUONGPHAP", "PHUONGPHAP_THAMDINH_ID" },
            { "D_DULIEU_BANGGIA_TDG.TDG_C_DONVI_YEUCAU", "DONVI_YEUCAU" },
            { "CSTD_DU_LIEU_BANG_GIA.CSTD_BANG_GIA", "BANG_GIA_ID" },
            { "CSTD_DU_LIEU_BANG_GIA.CSTD_DM_CHI_SO", "DM_CHI_SO_ID" },
            { "CSTD_FILE.CSTD_BANG_GIA", "BANG_GIA_ID" },
            { "C_LOAI_RUNG.C_NHOM_BANG_GIA", "NHOM_RUNG_ID" },
            { "C_TRANGTHAI_RUNG.C_NHOM_BANG_GIA", "NHOM_RUNG_ID" },
            { "C_FILE.HOSO_VANBAN", "HSVB_ID" },
            { "HOSO_VANBAN.HOSO_VANBAN2", "HSVB_TTBS" },
            { "HOSO_VANBAN_LIENQUAN.HOSO_VANBAN", "HSVB_ID_GOC" },
            { "HOSO_VANBAN_LIENQUAN.HOSO_VANBAN1", "HSVB_ID_LIENQUAN" },
            { "HOSO_FILE_DINHKEM.HOSO_VANBAN", "HSVB_ID" },
            { "C_FILE.HOSO_VANBAN_QLNN", "HSVB_QLNN_ID" },
            { "C_FILE.TAILIEU_HDSD", "TL_HDSD_ID" },
            { "C_LOAI_GIA_TINH.C_CAUHINH_DANHMUC", "CAUHINH_ID" },
            { "C_LOAI_GIA.C_DANHMUC", "DULIEU_REF_ID" },
            { "CH_COT.C_VI_TRI", "VI_TRI_DAT_ID" },
            { "D_DULIEU_BANGGIA_GDTTTT.C_LOAI_BAT_DONG_SAN", "LOAI_BDS" },
            { "CH_FORM_NHAP.C_LOAI_DICHVU", "LOAI_DICH_VU" },
            { "D_BANGGIA_QUYETDINH.C_LOAI_DICHVU", "LOAI_DICH_VU" },
            { "D_BANGGIA_QUYETDINH.C_LINHVUC_CHUYENNGANH", "MA_LINHVUC_CHUYENNGANH" },
            { "D_BANGGIA_QUYETDINH.D_BANGGIA_QUYETDINH2", "QUYETDINH_TTBS" },
            { "D_BANGGIA_QUYETDINH_TTMS.C_DON_VI", "DON_VI_TTMS_ID" },
            { "D_DULIEU_BANGGIA_HHDV.C_HANG_HOA_DK_KK", "HANG_HOA_ID" },
            { "D_DULIEU_BANGGIA_SPDV.C_HANG_HOA_DK_KK", "HANG_HOA_ID" },
            { "D_DULIEU_BANGGIA_HHDVKHAC.C_DON_VI_TINH", "DON_VI_TINH" },
            { "D_DULIEU_BANGGIA_TTMS.C_HINHTHUC_DAUTHAU", "HINH_THUC_THAU" },
            { "TK_LUOT_TRUY_CAP.C_LOAI_DICHVU", "LOAI_DICH_VU" },
            { "D_DULIEU_BANGGIA_SPDVTL_LUA.C_PHANVUNG_KINHTE", "VUNG_MIEN" },
        };

        /// <summary>Columns that hold an area code (C_DIA_BAN, C_DIA_BAN1, ... take them in this order).</summary>
        private static readonly string[] AreaColumns = { "MA_DIA_BAN", "MA_TINH", "MA_HUYEN", "MA_XA", "TINH", "QUAN_HUYEN", "XA_PHUONG" };

        public static void Configure(DbModelBuilder modelBuilder)
        {
            // Keeps each table name equal to the class name instead of EF's pluralized form.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Without this convention, required relationships get no ON DELETE CASCADE, so
            // deleting a principal doesn't remove its dependents.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            // ROWID names SQLite's own row id, which the provider reads back after an insert.
            modelBuilder.Properties().Where(p => p.Name.ToUpperInvariant() == "ROWID").Configure(c => c.HasColumnName("ROWGUID"));
            var entities = EntityTypes();
            var paired = new HashSet<PropertyInfo>();
            foreach (var e in entities)
            {
                // Scalars orders by MetadataToken, which follows declaration order, because
                // GetProperties has no fixed order. An entity with no scalar makes First throw.
                var key = Scalars(e).First();
                Call("Key", new[] { e, key.PropertyType }, modelBuilder, key);
            }
            foreach (var e in entities)
            {
                foreach (var nav in e.GetProperties().Where(p => entities.Contains(p.PropertyType)))
                {
                    var t = nav.PropertyType;
                    var suffix = nav.Name.StartsWith(t.Name) ? nav.Name.Substring(t.Name.Length) : null;
                    // Worked example for type ASPNETUSER: navigation ASPNETUSER gives suffix ""
                    // and index 0, and ASPNETUSER1 gives index 1. A name not starting with its
                    // type's name gives a null suffix, a failed parse and index -1.
                    int index = suffix == "" ? 0 : int.TryParse(suffix, out var n) ? n : -1;
                    var tKey = Scalars(t).First();
                    // Skip(1) drops the dependent's own key. Types are compared without Nullable,
                    // so an int? column can hold an int key.
                    var candidates = Scalars(e).Skip(1).Where(p => Plain(p.PropertyType) == Plain(tKey.PropertyType)).ToList();
                    // Resolution order: first a ForeignKeys entry. For a self-reference, the first
                    // candidate containing CHA. For C_DIA_BAN, the index-th AreaColumns entry
                    // present on the entity, with no type check. Otherwise the index-th candidate
                    // named like the principal's key, or like its type name minus an optional
                    // prefix and C_ plus ID, or, towards ASPNETUSER and S_NGUOIDUNG, any NGUOI* or
                    // *USER* column.
                    PropertyInfo fk;
                    // A ForeignKeys column absent from the entity gives null, and so does an index
                    // that is -1 or past the matches. Example: C_DON_VI_TINH reduces to
                    // DON_VI_TINH, which flattened plus ID is DONVITINHID. That equals
                    // C_NHOM_CHITIEU's DONVITINH_ID flattened.
                    if (ForeignKeys.TryGetValue(e.Name + "." + nav.Name, out var name)) fk = e.GetProperty(name);
                    else if (t == e) fk = candidates.FirstOrDefault(p => p.Name.Contains("CHA"));
                    else if (t.Name == "C_DIA_BAN") fk = AreaColumns.Select(e.GetProperty).Where(p => p != null).ElementAtOrDefault(index);
                    else fk = index < 0 ? null : candidates.Where(p => p.Name == tKey.Name || Flat(p.Name) == Flat(tKey.Name)
                            || Flat(p.Name) == Flat(Regex.Replace(t.Name, "^([A-Z]+_)?C_", "")) + "ID"
                            || ((t.Name == "ASPNETUSER" || t.Name == "S_NGUOIDUNG") && (p.Name.StartsWith("NGUOI") || p.Name.ToUpper().Contains("USER"))))
                        .ElementAtOrDefault(index);
                    // A self-reference pairs with the entity's one ICollection of itself, if there
                    // is one. Otherwise the inverse is found by name: C_NHOM_TAI_SAN.ASPNETUSER
                    // looks for ASPNETUSER.C_NHOM_TAI_SAN, and an ASPNETUSER1 navigation would
                    // look for C_NHOM_TAI_SAN1.
                    var inverse = t == e ? e.GetProperties().SingleOrDefault(p => p.PropertyType == typeof(ICollection<>).MakeGenericType(e))
                        : suffix == null ? null : t.GetProperty(e.Name + suffix);
                    if (fk == null)
                    {
                        // Ignored so that EF doesn't map the navigation by convention with a
                        // foreign key column of its own.
                        Call("Ignore", new[] { e, t }, modelBuilder, nav);
                        continue;
                    }
                    // Recorded so that the third pass leaves this collection bound to the
                    // relationship.
                    if (inverse != null) paired.Add(inverse);
                    Call("Relate", new[] { e, t, fk.PropertyType }, modelBuilder, nav, inverse, fk);
                }
            }
            // Each unpaired collection whose element type has a reference back to this type is
            // ignored, so EF builds no separate association from it. Collections with no reference
            // back are left to EF's conventions.
            foreach (var t in entities)
            {
                foreach (var coll in t.GetProperties().Where(p => !paired.Contains(p) && p.PropertyType.IsGenericType
                    && entities.Contains(p.PropertyType.GetGenericArguments()[0])))
                {
                    var e = coll.PropertyType.GetGenericArguments()[0];
                    if (e.GetProperties().Any(p => p.PropertyType == t))
                        Call("Ignore", new[] { t, coll.PropertyType }, modelBuilder, coll);
                }
            }
        }

        /// <summary>The DbSet entity types of the context and every entity they reach.</summary>
        private static HashSet<Type> EntityTypes()
        {
            var found = new HashSet<Type>();
            var todo = new Stack<Type>(typeof(CSDLGIA2Entities).GetProperties()
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                .Select(p => p.PropertyType.GetGenericArguments()[0]));
            while (todo.Count > 0)
            {
                var t = todo.Pop();
                // Add fails for a type already seen, which stops cycles such as C_NHOM_CHITIEU's
                // link to itself.
                if (!found.Add(t)) continue;
                foreach (var p in t.GetProperties())
                {
                    // A generic enumerable stands for its element type. String isn't generic, so
                    // it stays string and fails the namespace test below.
                    var r = p.PropertyType.IsGenericType && typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType)
                        ? p.PropertyType.GetGenericArguments()[0] : p.PropertyType;
                    // Only virtual getters to classes in the entity's own namespace are followed,
                    // so plain scalars and System types aren't walked.
                    if (r.IsClass && r.Namespace == t.Namespace && p.GetGetMethod().IsVirtual) todo.Push(r);
                }
            }
            return found;
        }

        private static IEnumerable<PropertyInfo> Scalars(Type t)
        {
            return t.GetProperties().Where(p => p.CanWrite && IsScalar(Plain(p.PropertyType)))
                .OrderBy(p => p.MetadataToken);
        }

        private static string Flat(string name)
        {
            return name.Replace("_", "").ToUpperInvariant();
        }

        private static Type Plain(Type t)
        {
            return Nullable.GetUnderlyingType(t) ?? t;
        }

        private static bool IsScalar(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[]);
        }

        /// <summary>
        /// The typed fluent API needs compile-time generic types, so this closes the named private
        /// static helper over runtime types and invokes it. Exceptions thrown inside arrive wrapped
        /// in TargetInvocationException.
        /// </summary>
        private static void Call(string name, Type[] types, params object[] args)
        {
            typeof(CodeFirstModel).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(types).Invoke(null, args);
        }

        /// <summary>
        /// Builds x =&gt; x.Property, the form EF's fluent methods take. TTo must fit the
        /// property's type, for example int? for NGUOI_TAO.
        /// </summary>
        private static Expression<Func<TFrom, TTo>> Lambda<TFrom, TTo>(PropertyInfo property)
        {
            var x = Expression.Parameter(typeof(TFrom), "x");
            return Expression.Lambda<Func<TFrom, TTo>>(Expression.Property(x, property), x);
        }

        private static void Key<E, TKey>(DbModelBuilder modelBuilder, PropertyInfo key) where E : class
        {
            modelBuilder.Entity<E>().HasKey(Lambda<E, TKey>(key));
        }

        private static void Ignore<E, TProperty>(DbModelBuilder modelBuilder, PropertyInfo property) where E : class
        {
            modelBuilder.Entity<E>().Ignore(Lambda<E, TProperty>(property));
        }

        private static void Relate<E, T, TKey>(DbModelBuilder modelBuilder, PropertyInfo nav, PropertyInfo inverse, PropertyInfo fk)
            where E : class where T : class
        {
            var config = modelBuilder.Entity<E>();
            // A non-nullable value-type key such as int or Guid makes the navigation required.
            // int?, Guid? and string make it optional, as for NHOM_CHITIEU_ID_CHA. With no
            // inverse, WithMany() is called without an argument.
            if (Nullable.GetUnderlyingType(typeof(TKey)) == null && typeof(TKey).IsValueType)
            {
                var required = config.HasRequired(Lambda<E, T>(nav));
                (inverse == null ? required.WithMany() : required.WithMany(Lambda<T, ICollection<E>>(inverse))).HasForeignKey(Lambda<E, TKey>(fk));
            }
            else
            {
                var optional = config.HasOptional(Lambda<E, T>(nav));
                (inverse == null ? optional.WithMany() : optional.WithMany(Lambda<T, ICollection<E>>(inverse))).HasForeignKey(Lambda<E, TKey>(fk));
            }
        }
    }
}
