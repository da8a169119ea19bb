/*
 * Unity component holding a public list of Transforms, which the constructor starts as an empty
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BravaZa
{

public partial class CoordinateLigature : MonoBehaviour
{
	public List<Transform> coordinates;

	public CoordinateLigature() {
		coordinates = new List<Transform>();
	}
}

}
