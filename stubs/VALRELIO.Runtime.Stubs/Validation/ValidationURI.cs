// Stand-in for the VALRELIO validation framework (VALRELIO.Runtime.Validation), which no registry serves.
namespace VALRELIO.Runtime.Validation
{
    /// <summary>
    /// Where a validated value sits: its object path (Key) and a caption.
    /// </summary>
    public class ValidationURI
    {
        private readonly string key;
        private readonly string caption;

        public ValidationURI(string key, string caption)
        {
            this.key = key;
            this.caption = caption;
        }

        public string Key
        {
            get { return this.key; }
        }

        public string Caption
        {
            get { return this.caption; }
        }

        public override string ToString()
        {
            return this.key;
        }
    }
}
