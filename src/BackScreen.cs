/*
 * Draws a number onto a fresh copy of the base texture, one digit at a time from right to left,
 * then fades the object in.
 */
using UnityEngine;

public class BackScreen : MonoBehaviour {
	public Texture2D texture;
	public Texture2D[] numbers;
	public void SetNewRecord(int number){
		Destroy (renderer.material.mainTexture);
		Texture2D texture = new Texture2D(this.texture.width,this.texture.height);
		texture.LoadImage(this.texture.EncodeToPNG());
		texture.anisoLevel = 9;
		int size = 0;
		// For 57, digit 7 is drawn at x=230 and then 5 one digit width further left; a number of
		// zero or below draws no digits.
		while(0<number){
			int digit = number%10;
			number /= 10;
			int width = numbers[digit].width;
			int height = numbers[digit].height;
			for(int i=0;i<width;i++){
				for(int j=0;j<height;j++){
					texture.SetPixel((230+i)-size*width,13+j,numbers[digit].GetPixel(i,j));
				}
			}
			size++;
		}
		texture.Apply();
		renderer.material.mainTexture = texture;

		iTween.ColorTo(gameObject	,iTween.Hash("a",1f,"time",0.5f,"delay",1f));
	}
}
