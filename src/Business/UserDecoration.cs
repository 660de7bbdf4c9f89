namespace EVL.Business {
    /// <summary>
    /// A decoration of the save. UserService sets Decoration when it loads or creates the object.
    /// </summary>
    public class UserDecoration {
        public int DecorationId { get; set; }
        public int BlueprintCount { get; set; }
        public bool IsOwned { get; set; }

        public Decoration Decoration { get; set; }
    }
}
