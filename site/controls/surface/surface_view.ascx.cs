/*
 * View surface control; reload holds only a marker comment.
 */
using System;
using framework_business;
using framework_library;

public partial class controls_surface_surface_view : framework_business.ISurfaceBase
{
    public override void ReloadControl(oSurfaceItem _surfaceItem, bool isView, bool isNew, bool isPersisting = false)
    {
        //-- {PopulateViewCustomValues} --//
    }

    /// <summary>
    /// Saving does nothing for the view control.
    /// </summary>
    public override void SaveControl(bool finish, bool draft, Boolean closing)
    {
    }
}
