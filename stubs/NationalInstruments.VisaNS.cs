// Stands in for the NI-VISA .NET runtime (NationalInstruments.VisaNS): a PC with no VISA
// instrument attached. Only the members the program calls.
namespace NationalInstruments.VisaNS
{
    public class ResourceManager
    {
        static readonly ResourceManager local = new ResourceManager();

        public static ResourceManager GetLocalManager() => local;

        // No instruments are attached, so no resource matches any expression.
        public string[] FindResources(string expression) => new string[0];

        public Session Open(string resourceName) =>
            throw new InvalidOperationException("VISA: resource not found: " + resourceName);
    }

    public abstract class Session : IDisposable
    {
        public string ResourceName { get; protected set; } = "";
        public int Timeout { get; set; } = 2000;
        public bool IsDisposed { get; private set; }
        public void Dispose() { IsDisposed = true; }
        protected void CheckOpen()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }
    }

    public class MessageBasedSession : Session
    {
        // No instrument answers: writes go nowhere and reads time out.
        public void Write(string buffer) { CheckOpen(); throw new TimeoutException("VISA: no instrument at " + ResourceName); }

        public string ReadString() { CheckOpen(); throw new TimeoutException("VISA: no instrument at " + ResourceName); }
    }
}
