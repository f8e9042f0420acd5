/*
 * Lists four material names, with Good as the default zero value.
 */
using UnityEngine;

public enum MaterialsEnum {
	Good,
	Excelent,
	Great,
	Green
}
