namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 该搜索任务完成基本扫描，即所有搜索事件执行完成
    /// </summary>
    /// <param name="inSender">返回该任务对象</param>
    public delegate void AllCheckersCompletedHandler(DF719BatchAppSearcher inSender);
}
