/*
 * A plain property record with no logic. Its nested FieldName constants spell strings equal to the
 * names of the four properties.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_LorvavexApplication_Info
    {
        public class FieldName
        {
            public const string Id = "Id";
            public const string Module = "Module";
            public const string Name = "Name";
            public const string Description = "Description";
        }

        public string Id { get; set; }
        public string Module { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

    }
}
