namespace Infragistics.Documents.Reports.WMF
{
    /// <summary>
    /// One entry of the metafile's object table. A plain Object holds the slot of a record this
    /// code does not draw (palette, region...), so later handle numbers still match.
    /// </summary>
    class Object
    {
        public virtual void Load(Reader reader)
        {
        }

        public virtual ObjectType Type
        {
            get { return ObjectType.None; }
        }
    }
}
