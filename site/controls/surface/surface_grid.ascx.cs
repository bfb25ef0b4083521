/*
 * Grid surface control whose reload and save overrides are both empty, so neither does anything
 * here.
 */
using System;
using framework_business;

public partial class controls_surface_surface_grid : framework_business.ISurfaceBase
{
    public override void ReloadControl(oSurfaceItem _surfaceItem, bool isView, bool isNew, bool isPersisting = false)
    {
    }

    public override void SaveControl(bool finish, bool draft, Boolean closing)
    {
    }
}
