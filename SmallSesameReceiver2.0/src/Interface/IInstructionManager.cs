using SmallSesameReceiver2._0.Enums;

namespace SmallSesameReceiver2._0.Interface
{
    interface IInstructionManager
    {
        /// <summary>
        /// Ins is the same code that AnylizeInsKind maps to a kind.
        /// </summary>
        void AnylizeInstruction(int Ins, byte[] data);

        InstructionKind AnylizeInsKind(int Ins);
    }
}
