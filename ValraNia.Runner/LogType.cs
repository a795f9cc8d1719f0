/*
 * Four log levels whose implicit values run 0 to 3 in declaration order.
 */
namespace ValraNia.Runner
{
    public enum LogType
    {
        调试,信息,警告,错误
    }

   
}
