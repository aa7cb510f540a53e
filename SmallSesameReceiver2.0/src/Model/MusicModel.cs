namespace SmallSesameReceiver2._0.Model
{
    public class MusicModel
    {
        public enum Kind { FastBackward, FastForward, Pause, Play, Stop, Volume }

        public Kind ChangeKind { get; set; }
    }
}
