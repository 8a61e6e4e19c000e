namespace Torvomex.Library
{
    /// <summary>
    /// Interface definition of a task bar action delegate
    /// </summary>
    public delegate void TaskAction();
}
