namespace SmallSesameReceiver2._0.Model
{
    public class MouseKeyModel
    {
        public enum Kind { LeftDown, LeftUp, RightDown, RightUp }

        public Kind ChangeKind { get; set; }
    }
}
