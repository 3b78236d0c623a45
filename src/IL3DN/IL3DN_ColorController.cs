/*
 * Holds only a slot number; both color managers require this component beside them.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;
namespace IL3DN {
	public class IL3DN_ColorController : MonoBehaviour {

		public int slot;
	}
}
