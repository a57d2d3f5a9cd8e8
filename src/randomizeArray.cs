using UnityEngine;

public class randomizeArray : MonoBehaviour {

	/// <summary>
	/// Gives 0..n-1 in order.
	/// </summary>
	public int[] creatAnSimpleIntArray(int n){
		int[] arr = new int[n];
		for(int i = 0; i < n; i++){
			arr[i] = i;
		}
		return arr;
	}

	/// <summary>
	/// Gives the same values in a random order; the array passed in is shuffled in place.
	/// </summary>
	public int[] shuffleInt(int[] arr){
		for(int i = arr.Length - 1; i > 0; i--){
			int j = Random.Range(0, i + 1);
			int temp = arr[i];
			arr[i] = arr[j];
			arr[j] = temp;
		}
		return arr;
	}
}
