/*
 * Holds the fixed note texts the panels show, each in three languages as static strings with the
 * suffixes _en, _ch and _kr. The constructor does nothing, so callers read the fields through the
 * class itself.
 */
namespace SelsaVan
{
    public class MessageCollection
    {
        public MessageCollection()
		{}
        /// <summary>
        /// Line breaks and indents are built into the strings, so a label shows them exactly as
        /// written.
        /// </summary>
        public static string TuningNote1_en = "note) Software Enable/Disable is only active. \n     if the physical SV_ON input is OFF. \n\n    Ensure SVON is OFF before pressing \n     the Tuning button.";
        public static string TuningNote1_ch = "note) 軟體啟用/停用僅在實體 SV_ON \n     輸入關閉時才有效. \n\n   在按调谐按钮之前，请确保 SVON 已关闭。.";
        public static string TuningNote1_kr = "note) 외부 SV_ON 접점이 OFF일 경우에만 \n    동작이 가능합니다. \n\n    동작 전 SV_OFF 상태 확인하십시오.";

        public static string PTPNote1_en = "note) Software Enable/Disable is only active \n     if the physical SV_ON input is OFF.";
        public static string PTPNote1_ch = "note) 軟體啟用/停用僅在實體 SV_ON \n     輸入關閉時才有效.";
        public static string PTPNote1_kr = "note) 외부 SV_ON 접점이 OFF일 경우에만 \n    동작이 가능합니다.";
        /// <summary>
        /// Unlike the other notes, this one has no built-in line breaks.
        /// </summary>
        public static string SetupConfigClose_en = "note) Software will disconnect from drive after closing this window.  Reconnection required.";
        public static string SetupConfigClose_ch = "note) 关闭此窗口后，驱动器断开连接以应用设置。需要重新连接驱动器";
        public static string SetupConfigClose_kr = "note) 이 창을 닫은 후 설정 적용을 위해 드라이브 연결을 끊습니다. 드라이브를 다시 연결해야 합니다.";

        /// <summary>
        /// Refers to bit 15 of object 0x2034 when the power input is 110 VAC.
        /// </summary>
        public static string ManualJog_Note1_en = "note) if using 110VAC power input. \n     0x2034 : 15th bit must be set to 1";
        public static string ManualJog_Note1_ch = "note) 如果使用 110VAC 电源输入。\n     0x2034：第 15 位必须设置为 1.";
        public static string ManualJog_Note1_kr = "note) 110VAC 전원 입력을 사용하는 경우. \n     0x2034: 15번째 비트는 1로 설정해야 합니다.";
    }
}
