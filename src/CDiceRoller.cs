/*
 * Turns a die to show a face: setRotation stores a target for the values 1–6 and ChangeDiceValue
 * tweens the object there over 2.3 seconds; any other value leaves the die where it is.
 */
using UnityEngine;

public class CDiceRoller : MonoBehaviour {

    public Quaternion oldRotationvalue;
	Quaternion newRotationValue;
	public float rotationSpeed;

	void Start()
	{
		rotationSpeed = 1.2f;
	}

	void ChangeDiceValue()
	{
        // Only x, y and z of the stored quaternion are read, and they are used as Euler angles in
        // degrees, e.g. case 3 gives (90, 0, 0).
        Vector3 aRotation = new Vector3(newRotationValue.x, newRotationValue.y, newRotationValue.z);
        iTween.RotateTo(gameObject, aRotation, 2.3f);
	}
	public void setRotation(int a)
	{
		switch(a)
		{
		case 1:
			newRotationValue=new Quaternion(0,-90,0,0);
			ChangeDiceValue();
			break;
			
		case 2:
			newRotationValue=new Quaternion(0,0,0,0);
			ChangeDiceValue();
			break;
		case 3:
			newRotationValue=new Quaternion(90,0,0,0);
			ChangeDiceValue();
			break;
			
		case 4:
			newRotationValue=new Quaternion(270,0,0,0);
			ChangeDiceValue();
			break;
		
		case 5:
			newRotationValue=new Quaternion(0,180,0,0);
			ChangeDiceValue();
			break;
			
		case 6:
			newRotationValue=new Quaternion(0,90,0,0);
			ChangeDiceValue();
			break;
		}
	
	}
}
