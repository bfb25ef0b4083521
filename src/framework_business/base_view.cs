/*
 * Declares two control contracts: one reloads and saves itself, the other loads from and writes
 * back passed surface field data.
 */
using framework_library;

namespace framework_business
{
    public interface IControlBase
    {
        void ReloadControl();
        void SaveControlData();
    }

    public interface ISurfaceControlBase
    {
        void ReloadControl(oSurfaceFieldData controlFieldData, bool alternateView = false, bool readOnly = false);
        void SaveControlData(ref oSurfaceFieldData _surfaceFieldData);
    }
}
