// Prints CREATE TABLE statements (SQLite) for every table of the CSDLGIA2Entities model.
using System; using System.Linq; using System.Text; using System.Data.Entity; using System.Data.Entity.Infrastructure; using System.Data.Entity.Core.Metadata.Edm;
using ZALVATIA.CSDLGIA.Data.Context;
class P {
  static void Main(string[] a) {
    // A null initializer keeps EF from running any database initialization when the context is
    // first used, so only the model metadata is read.
    Database.SetInitializer<CSDLGIA2Entities>(null);
    using (var ctx = new CSDLGIA2Entities()) {
      var ws = ((IObjectContextAdapter)ctx).ObjectContext.MetadataWorkspace;
      var sb = new StringBuilder();
      // SSpace is the store model, so the names printed are table and column names, and the type
      // names are the provider's store types, written without translation to SQLite types.
      var container = ws.GetItems<EntityContainer>(DataSpace.SSpace).Single();
      foreach (var set in container.EntitySets.OrderBy(s => s.Table ?? s.Name)) {
        var t = set.ElementType; var table = set.Table ?? set.Name;
        var keys = t.KeyMembers.Select(k => k.Name).ToList();
        var cols = t.Properties.Select(p => {
          var type = p.TypeUsage.EdmType.Name;
          var single = keys.Count == 1 && keys[0] == p.Name;
          // SQLite allows AUTOINCREMENT only on an INTEGER PRIMARY KEY column, so only a
          // single-column identity key takes this form, whatever its store type.
          if (single && p.StoreGeneratedPattern == StoreGeneratedPattern.Identity) return $"  \"{p.Name}\" integer PRIMARY KEY AUTOINCREMENT";
          return $"  \"{p.Name}\" {type}" + (p.Nullable ? "" : " NOT NULL") + (single ? " PRIMARY KEY" : "");
        }).ToList();
        // A composite key becomes one table-level constraint; for example, keys A and B give
        // PRIMARY KEY ("A", "B").
        if (keys.Count > 1) cols.Add("  PRIMARY KEY (" + string.Join(", ", keys.Select(k => "\"" + k + "\"")) + ")");
        sb.Append($"CREATE TABLE \"{table}\" (\n{string.Join(",\n", cols)}\n);\n");
      }
      Console.Write(sb.ToString());
    }
  }
}
