using System;
using SmallSesameReceiver2._0.Core;
using SmallSesameReceiver2._0.Model;
using System.Windows.Forms;
using Syvelin.Net;
using SmallSesameReceiver2._0.Interface;
using SmallSesameReceiver2._0.Enums;

namespace SmallSesameReceiver2._0.Core
{
    internal class UdpInstructionManager : IInstructionManager
    {
     
        VirtualKeyManager m_VirtualKey;
        KeyboardManager m_Keyboard;
        MouseManager m_Mouse;
        PPTManager m_ppt;
        MusicManager m_Music;
        Gamemanager m_Game;
        internal TcpServer Server { set => m_Music.Server = value; }
        public double w { set => m_Mouse.w = value; }
        public double h { set => m_Mouse.h = value; }

        internal UdpInstructionManager()
        {
            m_VirtualKey = new VirtualKeyManager();
            m_Keyboard = new KeyboardManager();
            m_Mouse = new MouseManager();
            m_ppt = new PPTManager();
            m_Music = new MusicManager();
            m_Game = new Gamemanager();
        }

        internal void AnylizeInstruction(int Ins,byte[] data)
        {
            switch (AnylizeInsKind(Ins))
            {
                case InstructionKind.VirtualKey:
                    m_VirtualKey.DoWork(Ins, BitConverter.ToInt32(data, 0));break;

                case InstructionKind.CombinKey:
                    m_Keyboard.DoWork(Ins, BitConverter.ToInt32(data, 0));break;

                case InstructionKind.MouseMove:
                    m_Mouse.DoWork(Ins, Translator.Translate<MouseMoveModel>(data)); break;

                case InstructionKind.MouseKey:
                    m_Mouse.DoWork(Ins, Translator.Translate<MouseKeyModel>(data)); break;

                case InstructionKind.PPT:
                    m_ppt.DoWork(Ins, Translator.Translate<PPTModel>(data)); break;

                case InstructionKind.SetVolumeInfo:
                    m_Music.DoWork(Ins, Translator.Translate<MusicModel>(data)); break;

                case InstructionKind.RemoteScreenControl:
                    m_Mouse.DoWork(Ins, data); break;
                case InstructionKind.GameKey:
                    m_Game.DoWork(Ins, data);break;

                case InstructionKind.RtVolumeInfo:
                    m_Music.DoWork(Ins, data); break;
            }
        }

        void IInstructionManager.AnylizeInstruction(int Ins, byte[] data)
        {
        }

        public InstructionKind AnylizeInsKind(int Ins)
        {
            switch (Ins)
            {
                case 20001: return InstructionKind.VirtualKey;

                case 20002: return InstructionKind.CombinKey;

                case 20003: return InstructionKind.MouseMove;

                case 20004: return InstructionKind.MouseKey;

                case 20005: return InstructionKind.PPT;

                case 20006: return InstructionKind.SetVolumeInfo;

                case 20007: return InstructionKind.RemoteScreenControl;

                case 20008: return InstructionKind.GameKey;

                case 60001: return InstructionKind.RtVolumeInfo;

                default:return InstructionKind.Other;
            }
        }
    }
}
