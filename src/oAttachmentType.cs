/*
 * Carries one attachment type as a serializable record of an id, an active flag and a text value,
 * all held in plain fields with no validation.
 */
using System;

[Serializable]
public class oAttachmentType
{
    private int _recId = 0;
    private bool _isActive = false;
    private string _attachmentType = string.Empty;

    public int recId { get { return _recId; } set { _recId = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string attachmentType { get { return _attachmentType; } set { _attachmentType = value; } }

    public oAttachmentType()
    {
    }
}
