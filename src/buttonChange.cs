/*
 * Swaps the attached SpriteRenderer's sprite to btnSelect when a left-button press lands on the
 * object's on-screen rectangle, and back to btnOrignal on release. createRect turns the object's
 * world position into a screen rectangle that both checks use.
 */
using UnityEngine;

public class buttonChange : MonoBehaviour {

		public Sprite btnSelect;
		public Sprite btnOrignal;
		
		SpriteRenderer render;
	
		Vector2 touchPos;
		
		// Use this for initialization
		void Start () {
		  render=transform.GetComponent<SpriteRenderer>();
		}
		
		// Update is called once per frame
		void Update () {
		if(Input.GetMouseButtonDown(0)){	
		    // Flips y so the point uses a top-left origin, the same as createRect. The release
		    // check reuses this stored press position, not where the button is let go.
		    touchPos=new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);
            if(createRect().Contains(touchPos)){
			render.sprite=btnSelect;
			}
			}
			
			if(Input.GetMouseButtonUp(0)){
			if(createRect().Contains(touchPos)){
			render.sprite=btnOrignal;
			}
		 }
		}
		
		
		Rect createRect(){
		  // Centers the rectangle on the object's screen position, with y flipped to match
		  // touchPos, and sizes it from the current sprite's pixel size passed through Utils.getX
		  // and Utils.getY.
		  return  new Rect(Camera.main.WorldToScreenPoint(transform.position).x-Utils.getX(render.sprite.rect.width)/2,Screen.height-Camera.main.WorldToScreenPoint(transform.position).y-Utils.getY(render.sprite.rect.height)/2,Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));
		}
}
