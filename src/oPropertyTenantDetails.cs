/*
 * Unlike the field-backed classes, selectedTenant starts null, not empty.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oPropertyTenantDetails
{
    public int recId
    { set; get; }

    public int entityId
    { set; get; }

    public string selectedTenant
    { set; get; }
}
