namespace DataStructure
{
    /// <summary>
    /// Names under which the custom-UI code tests event codes, as EventCommand.EventID values.
    /// Each is the command whose parameters the code reads under that name.
    /// </summary>
    public static class EventItem
    {
        public const EventCommand.EventID condition = EventCommand.EventID.sz数值操作;
        public const EventCommand.EventID condition_EX = EventCommand.EventID.ez二周目变量;
        public const EventCommand.EventID setVar_normal = EventCommand.EventID.tj条件分歧;
        public const EventCommand.EventID randomVar = EventCommand.EventID.gj高级数值操作;
        public const EventCommand.EventID multiple_cond_jump = EventCommand.EventID.gj高级条件分歧;
        public const EventCommand.EventID msg_btn_w_btnDescribe_fa = EventCommand.EventID.zf字符串;
    }

    public static class EventFlag
    {
        public const EventCommand.EventID ShowTipsUI = EventCommand.EventID.hj呼叫游戏界面;
    }

    public static class EventInstruction
    {
        public static class Code
        {
            public const EventCommand.EventID Decide = EventCommand.EventID.an按钮分歧;
            public const EventCommand.EventID UIEx = EventCommand.EventID.hj呼叫游戏界面;
        }
    }
}
