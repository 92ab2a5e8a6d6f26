namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 检测完成事件，该事件响应查找时返回检测结果
    /// </summary>
    /// <param name="inResult">查找结果</param>
    public delegate void CheckCompletedCallback(DFAppCheckerResult inResult);
}
