namespace SmallSesameReceiver2._0.Model
{
    public class PPTModel
    {
        public enum Kind { Previous, Next, Start, End }

        public Kind ChangeKind { get; set; }
    }
}
