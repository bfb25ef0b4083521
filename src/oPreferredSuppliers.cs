/*
 * Holds an entity id and a preferredSuppliers string through auto-properties, so that string
 * starts as null rather than empty.
 */
using System;

[Serializable()]
public class oPreferredSuppliers
{
	#region Constructor

	public oPreferredSuppliers ()
	{ }

	#endregion Constructor

	#region Properties

	public int recId { get; set; }
	public int entityId { get; set; }
	public string preferredSuppliers { get; set; }


	#endregion Properties
}
