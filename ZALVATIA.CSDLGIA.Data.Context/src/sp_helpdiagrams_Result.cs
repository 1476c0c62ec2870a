/*
 * One result row: Database, Name and Owner strings with non-nullable ID and OwnerID ints.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class sp_helpdiagrams_Result
    {
        public string Database { get; set; }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Owner { get; set; }
        public int OwnerID { get; set; }
    }
}
