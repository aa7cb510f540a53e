namespace SmallSesameReceiver2._0.Interface
{
    interface IWorkManager<T>
    {
        void DoWork(int ins, T value);

        /// <summary>
        /// If T is byte[], both overloads match and calls become ambiguous.
        /// </summary>
        void DoWork(int ins, byte[] value);
    }
}
