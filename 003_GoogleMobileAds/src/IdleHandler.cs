public class IdleHandler
{
}
