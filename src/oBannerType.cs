/*
 * Serializable record of a banner type's id, name and integer width and height; the setters accept
 * any int, so zero or negative sizes are stored as given.
 */
using System;

[Serializable]
public class oBannerType
{
    private int _recId = 0;
    private int _width = 0;
    private int _height = 0;
    private string _bannerType = string.Empty;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int width { get { return _width; } set { _width = value; } }
    public int height { get { return _height; } set { _height = value; } }
    public string bannerType { get { return _bannerType; } set { _bannerType = value; } }

    public oBannerType()
    {
    }
}
