/*
 * Holds a music library in one in-memory table of tracks and builds the genre, artist and album
 * lists that a browser filters by. Tracks enter through setData, which turns a failed add (a
 * duplicate file name or an over-long value) into false. The list builders scan every row, map
 * blank values to "Unknown", drop duplicates, sort, and put an "All ...(n)" entry in front. The
 * lists narrow each other in order: selected genres narrow artists, genres and artists narrow
 * albums, and all three pick the rows GetMusic returns. The remaining members keep the typed table
 * and its column fields bound to the underlying DataSet through construction, cloning, schema
 * changes and XML or binary serialization.
 */
namespace CyroLia.musicmanager {
    using System;
    using System.Data;
    using System.Xml;
    using System.Runtime.Serialization;
    using System.Collections;
    using System.Collections.Generic;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("norvavioDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public class norvavioDataSet : DataSet {
        
        /// <summary>
        /// The typed tracks table. InitClass binds it in the normal constructor, and InitVars
        /// re-reads it from Tables after deserialization, cloning or a table removal, so it becomes
        /// null if no table named "tracks" exists.
        /// </summary>
        private tracksDataTable tabletracks;

        /// <summary>
        /// The last row found by one of the get* lookups; each of those calls overwrites it.
        /// </summary>
        private tracksRow tr;

        /// <summary>
        /// Adds a track with only file name, title and time. Artist, album, track number and genre
        /// are stored as empty strings, so the list builders later show them as "Unknown". Returns
        /// true when the row was added.
        /// </summary>
        public bool setData(string fileName, string title, string time)
        {
            // Sets the 255-character file-name limit again before the add; InitClass applies the
            // same value.
            tracks.FileNameColumn.MaxLength = 255;
            // Adding throws when FileName repeats an existing one (Constraint2) or when a value is
            // longer than its column's MaxLength. That row is dropped and false tells the caller.
            try
            {
                // ID is left to the auto-increment column. The arguments follow AddtracksRow's
                // parameter order, not this method's, so title goes fourth.
                tracks.AddtracksRow(fileName, "", "", title, "", time, "");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Full-tag variant of setData. A null artist, album, title, track number, time or genre in
        /// the item array becomes DBNull, which the row getters read back as an empty string.
        /// </summary>
        public bool setData(string fileName, string title, string artist, string album, string time, string trackNumber,string genre)
        {
            tracks.FileNameColumn.MaxLength = 255;
            // The same rule as the shorter overload applies. A repeated FileName makes the add
            // throw, and so does an artist, album, title or genre over 50 characters, a track
            // number over 10, or a time over 15. The track is then dropped and false is returned.
            try
            {
                // The arguments are reordered to the table's column order: artist, album, title,
                // track number, time, genre.
                tracks.AddtracksRow(fileName, artist, album, title, trackNumber, time, genre);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Finds a row by ID and returns its file name. When no row has that ID, FindByID returns
        /// null and the property read throws NullReferenceException, so the caller must pass an
        /// existing ID. With the default seed, the first added track has ID 0.
        /// </summary>
        public string getFileName(int i)
        {
            tr = tracks.FindByID(i);
            // Throws StrongTypingException if the stored file name is DBNull. The other getters
            // fall back to an empty string instead.
            return tr.FileName;
        }

        /// <summary>
        /// Same lookup as getFileName. A missing ID throws, while a DBNull album comes back as an
        /// empty string, not as "Unknown".
        /// </summary>
        public string getAlbum(int i)
        {
            tr = tracks.FindByID(i);
            return tr.Album;
        }

        /// <summary>
        /// Artist lookup by ID, with the same preconditions as getAlbum.
        /// </summary>
        public string getArtist(int i)
        {
            tr = tracks.FindByID(i);
            return tr.Artist;
        }

        /// <summary>
        /// Title lookup by ID; it reads the "Track title" column through the Track_title property.
        /// </summary>
        public string getTrackTitle(int i)
        {
            tr = tracks.FindByID(i);
            return tr.Track_title;
        }

        /// <summary>
        /// Reapplies the 255-character limit that InitClass sets on the FileName column.
        /// </summary>
        public void maxLength()
        {
            tracks.FileNameColumn.MaxLength = 255;
        }

        /// <summary>
        /// Builds the genre filter list from every row. Example: genres "Rock", "  ", "Jazz" and
        /// another "Rock" give Jazz, Rock, Unknown after the sort, and then "All Genre(3)" goes in
        /// front; the count excludes that entry. Returns null, not an empty list, when the table
        /// has no rows.
        /// </summary>
        public ArrayList GetGenreList()
        {
            ArrayList genreList = new ArrayList();
            string genre;
            foreach (tracksRow r in tracks)
            {
                genre = r.Genre;
                // Empty or whitespace-only genres merge into one "Unknown" entry, together with
                // any genre stored literally as "Unknown".
                if (genre.Trim() == "")
                    genre = "Unknown";
                // ArrayList.Contains compares with Equals, so "rock" and "Rock" stay separate
                // entries. The check is a linear scan, so the pass grows with rows times distinct
                // genres.
                if (!genreList.Contains(genre))
                    genreList.Add(genre);
            }
            // Sorts with the default comparer, which orders strings by the current culture.
            genreList.Sort();
            
            // The count is taken after duplicates are dropped. It is zero only when the table has
            // no rows, because every row yields at least "Unknown".
            if (genreList.Count > 0)
            {
                // The entry is inserted after sorting so that it stays at index 0.
                genreList.Insert(0, string.Format("All Genre({0})", genreList.Count));
                return genreList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unfiltered artist list, built the same way as GetGenreList: blanks become "Unknown",
        /// duplicates are dropped, the list is sorted, "All Artist(n)" is put in front, and an
        /// empty table gives null.
        /// </summary>
        public ArrayList GetArtistList()
        {
            ArrayList artistList = new ArrayList();
            string artist;
            foreach (tracksRow r in tracks)
            {
                artist = r.Artist;
                if (artist.Trim() == "")
                    artist = "Unknown";
                if (!artistList.Contains(artist))
                    artistList.Add(artist);
            }
            artistList.Sort();
            if (artistList.Count > 0)
            {
                artistList.Insert(0, string.Format("All Artist({0})", artistList.Count));
                return artistList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Artist list narrowed to tracks whose normalised genre appears in GenreList, which must
        /// not be null. A list from GetGenreList can be passed as is; its header entry matches only
        /// a track whose genre is that exact text. Returns null when no track matches, so an empty
        /// GenreList gives null.
        /// </summary>
        public ArrayList GetArtistList(ArrayList GenreList)
        {
            ArrayList artistList = new ArrayList();
            string artist, genre;
            foreach (tracksRow r in tracks)
            {
                artist = r.Artist;
                if (artist.Trim() == "")
                    artist = "Unknown";
                // The genre is normalised the same way as in GetGenreList, so a selected "Unknown"
                // matches tracks that have no genre.
                genre = r.Genre;
                if (genre.Trim() == "")
                    genre = "Unknown";
                // An artist is added once if any of its tracks has a selected genre. An artist
                // whose earlier tracks fail the test can still be added by a later track.
                if (!artistList.Contains(artist) && GenreList.Contains(genre))
                    artistList.Add(artist);
            }
            artistList.Sort();
            if (artistList.Count > 0)
            {
                // Here n counts only the artists that passed the genre filter.
                artistList.Insert(0, string.Format("All Artist({0})", artistList.Count));
                return artistList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unfiltered album list with the same shape as GetGenreList: "All Album(n)" at index 0,
        /// and null for an empty table.
        /// </summary>
        public ArrayList GetAlbumList()
        {
            ArrayList albumList = new ArrayList();
            string album;
            foreach (tracksRow r in tracks)
            {
                album = r.Album;
                if (album.Trim() == "")
                    album = "Unknown";
                if (!albumList.Contains(album))
                    albumList.Add(album);
            }
            albumList.Sort();
            if (albumList.Count > 0)
            {
                albumList.Insert(0, string.Format("All Album({0})", albumList.Count));
                return albumList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Album list narrowed by both selections: a track counts only if its normalised genre is
        /// in GenreList and its normalised artist is in artistList. Example: with genres [Rock] and
        /// artists [A], an album holding a Rock track by B and a Jazz track by A is left out. If
        /// either list is empty, the result is null.
        /// </summary>
        public ArrayList GetAlbumList(ArrayList GenreList, ArrayList artistList)
        {
            ArrayList albumList = new ArrayList();
            string artist, genre, album;
            foreach (tracksRow r in tracks)
            {
                artist = r.Artist;
                if (artist.Trim() == "")
                    artist = "Unknown";
                genre = r.Genre;
                if (genre.Trim() == "")
                    genre = "Unknown";
                album = r.Album;
                if (album.Trim() == "")
                    album = "Unknown";
                // All three values are normalised first, so "Unknown" in either selection matches
                // tracks with blank tags.
                if (!albumList.Contains(album) && GenreList.Contains(genre) && artistList.Contains(artist))
                    albumList.Add(album);
            }
            albumList.Sort();
            if (albumList.Count > 0)
            {
                albumList.Insert(0, string.Format("All Album({0})", albumList.Count));
                return albumList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the rows whose normalised genre, artist and album all appear in the given lists,
        /// in table order. When any one list is empty the filter is skipped and every row is
        /// returned. An empty selection therefore means no filter here, unlike the list builders,
        /// where it gives null.
        /// </summary>
        public List<tracksRow> GetMusic(ArrayList GenreList, ArrayList artistList, ArrayList albumList)
        {
            List<tracksRow> music = new List<tracksRow>();
            string artist, genre, album;
            foreach (tracksRow r in tracks)
            {
                artist = r.Artist;
                if (artist.Trim() == "")
                    artist = "Unknown";
                genre = r.Genre;
                if (genre.Trim() == "")
                    genre = "Unknown";
                album = r.Album;
                if (album.Trim() == "")
                    album = "Unknown";
                // The empty-list test does not depend on the row. The Contains checks run only
                // when all three lists have entries.
                if ((GenreList.Count == 0 || artistList.Count == 0 || albumList.Count == 0) || (GenreList.Contains(genre) && artistList.Contains(artist) && albumList.Contains(album)))
                    music.Add(r);
            }
            return music;
        }

        /// <summary>
        /// Copies every row into a new list in table order. The list is separate from the table,
        /// but its items are the table's own row objects.
        /// </summary>
        public List<tracksRow> GetMusic()
        {
            List<tracksRow> music = new List<tracksRow>();
            foreach (tracksRow r in tracks)
            {
                music.Add(r);
            }
            return music;
        }
        
        /// <summary>
        /// Defaults to IncludeSchema, which makes the serialization constructor and
        /// ReadXmlSerializable rebuild the typed table from the embedded schema.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public norvavioDataSet() {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            // Both collections share one handler, which rebinds the table field when a table or
            // relation is removed.
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        /// <summary>
        /// Deserialization constructor. A binary payload restores the tables through the base
        /// constructor, so only the table field is rebound; InitVars(false) leaves the column
        /// fields to the table's own serialization constructor. Otherwise the schema string is read
        /// first and the rows are loaded afterwards by GetSerializationData.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected norvavioDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // The schema is stored under the "XmlSchema" key and is read before the mode check
            // because both branches use it.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == System.Data.SchemaSerializationMode.IncludeSchema)) {
                // In IncludeSchema mode a scratch DataSet parses the schema, and a tracksDataTable
                // copy is added so the table keeps its typed class. Merge with
                // MissingSchemaAction.Add then brings in the columns and constraints, and InitVars
                // binds the column fields to them.
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
                if ((ds.Tables["tracks"] != null)) {
                    // This constructor copies only table-level settings, not columns; the columns
                    // arrive with the Merge below.
                    base.Tables.Add(new tracksDataTable(ds.Tables["tracks"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Merge runs after the empty typed table is added, so the schema merges into that
                // instance instead of creating a plain DataTable.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            // Loads the row data once the tables and their columns exist.
            this.GetSerializationData(info, context);
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        /// <summary>
        /// Typed access to the tracks table. It returns the cached field, so it reflects the last
        /// InitClass or InitVars call, not a fresh lookup in Tables.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public tracksDataTable tracks {
            get {
                return this.tabletracks;
            }
        }
        
        /// <summary>
        /// Kept in a field so that the IncludeSchema default, or a value set here, is carried over
        /// by Clone, which copies it explicitly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override DataSet Clone() {
            norvavioDataSet cln = ((norvavioDataSet)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == System.Data.SchemaSerializationMode.IncludeSchema)) {
                // Reset clears the tables and relations first, so the typed table added below is
                // the only tracks table.
                this.Reset();
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["tracks"] != null)) {
                    base.Tables.Add(new tracksDataTable(ds.Tables["tracks"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tabletracks = ((tracksDataTable)(base.Tables["tracks"]));
            if ((initTable == true)) {
                if ((this.tabletracks != null)) {
                    this.tabletracks.InitVars();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "norvavioDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/norvavioDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.tabletracks = new tracksDataTable();
            base.Tables.Add(this.tabletracks);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializetracks() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(System.Xml.Schema.XmlSchemaSet xs) {
            norvavioDataSet ds = new norvavioDataSet();
            System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
            System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            System.Xml.Schema.XmlSchemaAny any = new System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }

        /// <summary>
        /// Signature for the four typed row events raised by tracksDataTable.
        /// </summary>
        public delegate void tracksRowChangeEventHandler(object sender, tracksRowChangeEvent e);

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public class tracksDataTable : DataTable, System.Collections.IEnumerable {
            
            private DataColumn columnID;
            
            private DataColumn columnFileName;
            
            private DataColumn columnArtist;
            
            private DataColumn columnAlbum;
            
            private DataColumn columnTrack_title;
            
            private DataColumn columnTrack_nr;
            
            private DataColumn columnTime;
            
            private DataColumn columnGenre;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksDataTable() {
                this.TableName = "tracks";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal tracksDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected tracksDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn FileNameColumn {
                get {
                    return this.columnFileName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn ArtistColumn {
                get {
                    return this.columnArtist;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn AlbumColumn {
                get {
                    return this.columnAlbum;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Track_titleColumn {
                get {
                    return this.columnTrack_title;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Track_nrColumn {
                get {
                    return this.columnTrack_nr;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn TimeColumn {
                get {
                    return this.columnTime;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn GenreColumn {
                get {
                    return this.columnGenre;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksRow this[int index] {
                get {
                    return ((tracksRow)(this.Rows[index]));
                }
            }
            
            public event tracksRowChangeEventHandler tracksRowChanging;
            
            public event tracksRowChangeEventHandler tracksRowChanged;
            
            public event tracksRowChangeEventHandler tracksRowDeleting;
            
            public event tracksRowChangeEventHandler tracksRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddtracksRow(tracksRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksRow AddtracksRow(string FileName, string Artist, string Album, string Track_title, string Track_nr, string Time, string Genre) {
                tracksRow rowtracksRow = ((tracksRow)(this.NewRow()));
                rowtracksRow.ItemArray = new object[] {
                        null,
                        FileName,
                        Artist,
                        Album,
                        Track_title,
                        Track_nr,
                        Time,
                        Genre};
                // Rows.Add checks the unique constraints and MaxLength limits. A failure throws,
                // and the row is not added.
                this.Rows.Add(rowtracksRow);
                return rowtracksRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksRow FindByID(int ID) {
                return ((tracksRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override DataTable Clone() {
                tracksDataTable cln = ((tracksDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataTable CreateInstance() {
                return new tracksDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnFileName = base.Columns["FileName"];
                this.columnArtist = base.Columns["Artist"];
                this.columnAlbum = base.Columns["Album"];
                this.columnTrack_title = base.Columns["Track title"];
                this.columnTrack_nr = base.Columns["Track nr"];
                this.columnTime = base.Columns["Time"];
                this.columnGenre = base.Columns["Genre"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnID = new DataColumn("ID", typeof(int), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnFileName = new DataColumn("FileName", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnFileName);
                this.columnArtist = new DataColumn("Artist", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnArtist);
                this.columnAlbum = new DataColumn("Album", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlbum);
                this.columnTrack_title = new DataColumn("Track title", typeof(string), null, System.Data.MappingType.Element);
                // These extended properties record the property names used for the columns whose
                // names contain a space.
                this.columnTrack_title.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Track_title");
                this.columnTrack_title.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Track_titleColumn");
                this.columnTrack_title.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnTrack_title");
                this.columnTrack_title.ExtendedProperties.Add("Generator_UserColumnName", "Track title");
                base.Columns.Add(this.columnTrack_title);
                this.columnTrack_nr = new DataColumn("Track nr", typeof(string), null, System.Data.MappingType.Element);
                this.columnTrack_nr.ExtendedProperties.Add("Generator_ColumnPropNameInRow", "Track_nr");
                this.columnTrack_nr.ExtendedProperties.Add("Generator_ColumnPropNameInTable", "Track_nrColumn");
                this.columnTrack_nr.ExtendedProperties.Add("Generator_ColumnVarNameInTable", "columnTrack_nr");
                this.columnTrack_nr.ExtendedProperties.Add("Generator_UserColumnName", "Track nr");
                base.Columns.Add(this.columnTrack_nr);
                this.columnTime = new DataColumn("Time", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnTime);
                this.columnGenre = new DataColumn("Genre", typeof(string), null, System.Data.MappingType.Element);
                base.Columns.Add(this.columnGenre);
                // Constraint1 makes ID the primary key (the true flag), which FindByID searches.
                // Constraint2 makes FileName unique without making it a key.
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnID}, true));
                this.Constraints.Add(new UniqueConstraint("Constraint2", new DataColumn[] {
                                this.columnFileName}, false));
                // Uses the default seed and step, so IDs run 0, 1, 2 and on in insertion order.
                this.columnID.AutoIncrement = true;
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
                this.columnFileName.Unique = true;
                // Limits checked on each add: 255 for file name, 50 for artist, album, title and
                // genre, 10 for track number, 15 for time.
                this.columnFileName.MaxLength = 255;
                this.columnArtist.MaxLength = 50;
                this.columnAlbum.MaxLength = 50;
                this.columnTrack_title.MaxLength = 50;
                this.columnTrack_nr.MaxLength = 10;
                this.columnTime.MaxLength = 15;
                this.columnGenre.MaxLength = 50;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksRow NewtracksRow() {
                return ((tracksRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new tracksRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(tracksRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.tracksRowChanged != null)) {
                    this.tracksRowChanged(this, new tracksRowChangeEvent(((tracksRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.tracksRowChanging != null)) {
                    this.tracksRowChanging(this, new tracksRowChangeEvent(((tracksRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.tracksRowDeleted != null)) {
                    this.tracksRowDeleted(this, new tracksRowChangeEvent(((tracksRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.tracksRowDeleting != null)) {
                    this.tracksRowDeleting(this, new tracksRowChangeEvent(((tracksRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovetracksRow(tracksRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
                System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
                norvavioDataSet ds = new norvavioDataSet();
                xs.Add(ds.GetSchemaSerializable());
                System.Xml.Schema.XmlSchemaAny any1 = new System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                System.Xml.Schema.XmlSchemaAny any2 = new System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                System.Xml.Schema.XmlSchemaAttribute attribute1 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                System.Xml.Schema.XmlSchemaAttribute attribute2 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "tracksDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class tracksRow : DataRow {
            
            private tracksDataTable tabletracks;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal tracksRow(DataRowBuilder rb) : 
                    base(rb) {
                // Caches the owning table so that the column properties need no cast.
                this.tabletracks = ((tracksDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tabletracks.IDColumn]));
                }
                set {
                    this[this.tabletracks.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FileName {
                get {
                    // FileName has no empty-string fallback; a DBNull value makes the cast fail,
                    // and that is reported as StrongTypingException.
                    try {
                        return ((string)(this[this.tabletracks.FileNameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'FileName\' in table \'tracks\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletracks.FileNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Artist {
                get {
                    // DBNull reads back as an empty string, which the list builders then map to
                    // "Unknown".
                    if ((this.IsArtistNull() == true)) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tabletracks.ArtistColumn]));
                }
                set {
                    this[this.tabletracks.ArtistColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Album {
                get {
                    if ((this.IsAlbumNull() == true)) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tabletracks.AlbumColumn]));
                }
                set {
                    this[this.tabletracks.AlbumColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Track_title {
                get {
                    if ((this.IsTrack_titleNull() == true)) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tabletracks.Track_titleColumn]));
                }
                set {
                    this[this.tabletracks.Track_titleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Track_nr {
                get {
                    if ((this.IsTrack_nrNull() == true)) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tabletracks.Track_nrColumn]));
                }
                set {
                    this[this.tabletracks.Track_nrColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Time {
                get {
                    if ((this.IsTimeNull() == true)) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tabletracks.TimeColumn]));
                }
                set {
                    this[this.tabletracks.TimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Genre {
                get {
                    if ((this.IsGenreNull() == true)) {
                        return string.Empty;
                    }
                    return ((string)(this[this.tabletracks.GenreColumn]));
                }
                set {
                    this[this.tabletracks.GenreColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFileNameNull() {
                return this.IsNull(this.tabletracks.FileNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFileNameNull() {
                this[this.tabletracks.FileNameColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsArtistNull() {
                return this.IsNull(this.tabletracks.ArtistColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetArtistNull() {
                this[this.tabletracks.ArtistColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlbumNull() {
                return this.IsNull(this.tabletracks.AlbumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlbumNull() {
                this[this.tabletracks.AlbumColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTrack_titleNull() {
                return this.IsNull(this.tabletracks.Track_titleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTrack_titleNull() {
                this[this.tabletracks.Track_titleColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTrack_nrNull() {
                return this.IsNull(this.tabletracks.Track_nrColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTrack_nrNull() {
                this[this.tabletracks.Track_nrColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeNull() {
                return this.IsNull(this.tabletracks.TimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeNull() {
                this[this.tabletracks.TimeColumn] = System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGenreNull() {
                return this.IsNull(this.tabletracks.GenreColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGenreNull() {
                this[this.tabletracks.GenreColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class tracksRowChangeEvent : EventArgs {
            
            private tracksRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksRowChangeEvent(tracksRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public tracksRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}
