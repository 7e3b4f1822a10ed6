/*
 * Contract for objects with a fill amount and colour that can pour into another IFillable.
 */
using UnityEngine;

public interface IFillable
{
	GameObject GetGameObject();
	void setAmount(float value);
	float getAmount();
	float Empty(bool dir);
	float Filled();
	Color32 getColor();
	void FillObject(IFillable fillobject);
	void StartFlow();
	void StopFlow();
}
