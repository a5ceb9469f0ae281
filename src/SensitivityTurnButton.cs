/*
 * Turns a circular dial into the sensitivity setting. A press that raycasts onto this object's
 * collider sets the value from the pointer's angle, dragging keeps updating it, and releasing
 * saves it. Update redraws the fill, percentage and light whenever the shared value changes.
 */
using UnityEngine;

public class SensitivityTurnButton : MonoBehaviour 
{
	public Camera uiCamera;
	public UISprite spt;
	public UILabel label;
	public GameObject lightGO;
	
	private bool isDragging;
	private float distance;
	private float recordValue;
	
	public float sensitivityValue = -1;		
	
	private float percentValue = -1;
	
	void Start()
	{		
		Update();
	}
	
	void Update () 
	{
		// The redraw runs before this frame's input, so a new value shows on the next Update.
		if(sensitivityValue != GameData.sensitivityValue)
		{
			sensitivityValue = GameData.sensitivityValue;	
			OnValueChanage();
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.collider == collider)
			{	
				Vector3 relativePos = hit.point - transform.position;
				
				// The angle runs clockwise from up: pointing right gives 90 and 0.25, and pointing
				// left gives 270 and 0.75.
				float angle = Vector3.Angle(Vector3.up, relativePos);
				if(relativePos.x < 0)
				{
					angle = 360 - angle;
				}
				
				GameData.sensitivityValue = angle/360;
				
				distance = hit.distance;
				isDragging = true;	
				recordValue = angle;
			}
		}
		
		if(Input.GetMouseButton(0) && isDragging == true)
		{			
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);	
			
			Vector3 relativePos = ray.GetPoint(distance) - transform.position;
			
			float angle = Vector3.Angle(Vector3.up, relativePos);
			if(relativePos.x < 0)
			{
				angle = 360 - angle;
			}
			
			// A jump of 180 degrees or more means the pointer crossed the top. Going from 350 to
			// 10 pins the angle at 360, going from 10 to 350 pins it at 3.6, and recordValue holds
			// until the pointer comes back.
			if(Mathf.Abs(recordValue - angle) >= 180)
			{				
				if(recordValue > 180)
				{
					angle = 360;
				}
				else
				{
					angle = 3.6f;
				}
			}
            else
            {
				recordValue = angle;
			}
			
			GameData.sensitivityValue = angle/360;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			isDragging = false;
			RecordValue();
		}
	}
	
	public void OnValueChanage()
	{
		// A value of 0.25 turns the light to 270 degrees and shows 25%.
		float lightTurn = sensitivityValue >= 1 ? 1 : 1 - sensitivityValue;
		
		lightGO.transform.rotation = Quaternion.Euler(0, 0, lightTurn*360);
		spt.fillAmount = sensitivityValue;
		percentValue = spt.fillAmount * 100f;
        label.text = (int)percentValue + "%";
	}
	
	public void RecordValue()
	{
        CommonUtil.SetDataFloat("sensitivityValue", GameData.sensitivityValue);
	}
}
