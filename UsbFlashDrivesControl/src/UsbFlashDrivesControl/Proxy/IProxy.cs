/*
 * Defines a WCF service contract whose calls must run inside a session. It reads and writes the
 * access profile, autostart and color-inversion settings, and creates shortcuts.
 */
using System.ServiceModel;

namespace UsbFlashDrivesControl.Proxy
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IProxy
    {
        [OperationContract]
        bool Subscribe();

        [OperationContract]
        Profile GetProfile();
        [OperationContract]
        bool SetProfile(Profile profile);

        [OperationContract]
        bool GetAutoStart();
        [OperationContract]
        bool SetAutoStart(string path, bool value);

        [OperationContract]
        bool GetInvertColor();
        [OperationContract]
        bool SetInvertColor(bool value);

        [OperationContract]
        bool CreateShortcut(string path, string shortcutFolder);
    }
}
