namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 运行完成之前触发事件，可用于补充检测,例如：当某些IP所有目标在超时时长后任未返回结果时
    /// 用于自动补发IP轮询方式进行发现。
    /// <para>完成轮询可能不分先后</para>
    /// <returns>返回需要进行结束过程调用的那个搜索器</returns>
    /// </summary>
    /// <param name="inSender">参数，搜索器对象</param>
    public delegate DF719BatchAppSearcher AllCheckersBeforeCompletedHandler(DF719BatchAppSearcher inSender);
}
