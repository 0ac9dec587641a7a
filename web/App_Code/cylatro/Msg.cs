namespace cylatro
{
    /// <summary>
    /// A message from user Fid to user Tid, kept in Application state under Tid (Question/Blank).
    /// </summary>
    public class Msg
    {
        public string Fid { get; set; }
        public string Tid { get; set; }
        public string Msgs { get; set; }
    }
}
