namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 批处理搜索器状态变化事件
    /// </summary>
    /// <param name="inState">事件参数</param>
    public delegate void DF719BatchAppSearcherStateChangedHandler(DF719BatchAppSearcherState inState);
}
