using System;

namespace ICustomTool
{
    /// <summary>
    /// 插件定义
    /// </summary>
    public interface ICustomDllTool
    {

        /// <summary>
        /// 插件名称
        /// </summary>
        string Name
        {
            get;
        }
        /// <summary>
        /// 转换完成后事件
        /// </summary>
        event EventHandler ImportExcel;

        /// <summary>
        /// Runs the tool; ImportExcel is the notification raised after conversion completes.
        /// </summary>
        void Excute();
    }
}
