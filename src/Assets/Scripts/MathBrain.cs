/*
 * Generates random addition or subtraction questions and writes the correct answer onto one of
 * four button labels chosen at random, with random numbers on the other three. The chosen slot is
 * left in btChoose for callers to check clicks against. OpenPanel and ClosePanel only toggle the
 * given panel object. SetQuestion indexes buttonsText 0 to 3, so it needs at least four labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class MathBrain : MonoBehaviour
{
    [SerializeField]
    private int upLimit;
    [SerializeField]
    private int downLimit;
    /// <summary>
    /// Index (0 to 3) of the button holding the correct answer; rewritten by every SetQuestion call
    /// and read by Door.
    /// </summary>
    [SerializeField]
    public int btChoose;
    [SerializeField]
    private Text[] buttonsText;

    private void Start()
    {        
    }
    private void Update()
    {
    }
    /// <summary>
    /// Door calls these panel helpers on trigger enter and exit and after a right answer.
    /// </summary>
    public void OpenPanel(GameObject panel)
    {
        panel.SetActive(true);
    }
    public void ClosePanel(GameObject panel)
    {
        panel.SetActive(false);
    }
    /// <summary>
    /// str becomes the prefix of the question written into txt; the answer labels go to
    /// buttonsText, not txt.
    /// </summary>
    public void SetQuestion(string str, Text txt)
    {
        // Integer Random.Range excludes its upper bound: with upLimit 10, number1 is 2 to 9, and
        // number2 runs from downLimit up to number1 − 1, so when downLimit is below number1 a
        // subtraction result is at least 1.
        int number1 = Random.Range(2, upLimit);
        int number2 = Random.Range(downLimit, number1);

        btChoose = Random.Range(0, 4);

        // Random.Range(0, 2) gives 0 or 1, an even choice between addition and subtraction.
        int operationSelector = Random.Range(0, 2);
        if (operationSelector == 0)
        {
            // Example: number1 7 and number2 3 give the prefix followed by 7+3= ? and a result of
            // 10.
            txt.text = str + number1.ToString() + "+" + number2.ToString() + "= ?";
            int result = number1 + number2;
            for (int i = 0; i < 4; i++)
            {
                // Each branch writes the result into the btChoose slot and fills the other three
                // with numbers from 0 to 14, redrawing each only while its text equals the correct
                // answer.
                if (btChoose == 0)
                {
                    buttonsText[0].text = string.Format("{0}", result);
                    // A do-while writes at least once; when the result is outside 0 to 14, as
                    // 10+8=18 would be, the first draw always ends the loop.
                    do
                        buttonsText[1].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[1].text == buttonsText[0].text);
                    do
                        buttonsText[2].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[2].text == buttonsText[0].text);
                    do
                        buttonsText[3].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[3].text == buttonsText[0].text);
                    continue;
                }
                else if (btChoose == 1)
                {
                    buttonsText[1].text = string.Format("{0}", result);
                    do
                        buttonsText[0].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[0].text == buttonsText[1].text);
                    do
                        buttonsText[2].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[2].text == buttonsText[1].text);
                    do
                        buttonsText[3].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[3].text == buttonsText[1].text);
                    continue;
                }
                else if (btChoose == 2)
                {
                    buttonsText[2].text = string.Format("{0}", result);
                    do
                        buttonsText[1].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[1].text == buttonsText[2].text);
                    do
                        buttonsText[0].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[0].text == buttonsText[2].text);
                    do
                        buttonsText[3].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[3].text == buttonsText[2].text);
                    continue;
                }
                else if (btChoose == 3)
                {
                    buttonsText[3].text = string.Format("{0}", result);
                    do
                        buttonsText[1].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[1].text == buttonsText[3].text);
                    do
                        buttonsText[2].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[2].text == buttonsText[3].text);
                    do
                        buttonsText[0].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[0].text == buttonsText[3].text);
                    continue;
                }
            }
        } else 
        {
            // Same layout as the addition branch; with 7 and 3 the text ends in 7-3= ? and the
            // result is 4.
            txt.text = str + number1.ToString() + "-" + number2.ToString() + "= ?";
            int result = number1 - number2;
            for ( int i = 0;i < 4;i++)
            {
                if (btChoose == 0)
                {
                    // Any result from 0 to 14 shares the range of the wrong answers, so these
                    // loops may redraw several times before finishing.
                    buttonsText[0].text = string.Format("{0}", result);
                    do
                        buttonsText[1].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[1].text == buttonsText[0].text);
                    do
                        buttonsText[2].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[2].text == buttonsText[0].text);
                    do
                        buttonsText[3].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[3].text == buttonsText[0].text);
                    continue;
                }
                else if (btChoose == 1)
                {
                    buttonsText[1].text = string.Format("{0}", result);
                    do
                        buttonsText[0].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[0].text == buttonsText[1].text);
                    do
                        buttonsText[2].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[2].text == buttonsText[1].text);
                    do
                        buttonsText[3].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[3].text == buttonsText[1].text);
                    continue;
                }
                else if (btChoose == 2)
                {
                    buttonsText[2].text = string.Format("{0}", result);
                    do
                        buttonsText[1].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[1].text == buttonsText[2].text);
                    do
                        buttonsText[0].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[0].text == buttonsText[2].text);
                    do
                        buttonsText[3].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[3].text == buttonsText[2].text);
                    continue;
                }
                else if (btChoose == 3)
                {
                    buttonsText[3].text = string.Format("{0}", result);
                    do
                        buttonsText[1].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[1].text == buttonsText[3].text);
                    do
                        buttonsText[2].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[2].text == buttonsText[3].text);
                    do
                        buttonsText[0].text = string.Format("{0}", Random.Range(0, 15));
                    while (buttonsText[0].text == buttonsText[3].text);
                    continue;
                }
            }
        }
    }
}
