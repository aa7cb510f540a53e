namespace SmallSesameReceiver2._0.Enums
{
    /// <summary>
    /// Values are implicit and numbered from zero, so inserting or reordering members changes every
    /// later value.
    /// </summary>
    internal enum InstructionKind
    {
        VirtualKey,//虚拟按键
        CombinKey,//组合按键
        SendImage,//屏幕信息
        MouseMove,//鼠标移动事件
        MouseKey,//鼠标按钮
        GameKey,//游戏映射键盘
        RemoteScreenControl,//遥控器鼠标replay
        RemoteScreen,//遥控器鼠标请求
        PPT,//PPT翻页器
        RtVolumeInfo,//响应请求volume信息
        SetScreenRate,//设置屏幕压缩率
        SetVolumeInfo,//设置音量
        RtScreenInfo,//设置屏幕信息
        Other//其他
    }
}
