/*
 * Runs a wheel-of-fortune word round. On load it reads question lines from a text asset, fades in
 * the scene and shows the menu; setStartPhase then picks a random question, waits for the question
 * board to finish building and hands over to the wheel. In the spin stage, Update and
 * CheckDownPosUpdate turn a swipe into a signed distance, startRotate spins and slows the wheel,
 * and a scoring stop leads through setLetterPhase to the keyboard. OnClick either reveals a picked
 * letter and pays wheel value times hits, or in guess mode types into the next blank; GuessButton,
 * GuessDeleteButton and GuessBackButton drive guessing, and guessCheck ends the round on a full
 * match. The status field decides which of these react, and Qletters, ScreenLetters, OpenIndices
 * and ScrOpenIndices hold the answer, the board and the filled positions they all share.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    [Header("Scene Objects")]
    public Light studio1, studio2;
    public GameObject endGameCanvas, screenText, GameCanvas, MenuCanvas, Wheel, KeyboardPanel, WheelPanel, WheelSpinButtonGameObject, GuessButtonGameObject, vowelObject, silenceObject, GuessBackButtons;
    public WheelSelect WheelPointer;
    public QuestionRegion QuestionRegion;
    public AdmobAds Admob;
    public Text CatText, WheelPanelText, PointsText, NotificationText;
    public Image startPanel;

    [Header("Script Variables")]
    public int pointer;
    public List<KeyboardButton> keys = new List<KeyboardButton>();
    /// <summary>
    /// What the board currently shows, one char per answer letter, indexed the way OnClick counts
    /// letters across words with spaces not counted; ' ' marks a blank.
    /// </summary>
    public char[] ScreenLetters;
    /// <summary>
    /// Answer letters in board order, read from QuestionRegion once the board is built; guessCheck
    /// compares the board against them.
    /// </summary>
    public List<char> Qletters = new List<char>();
    /// <summary>
    /// Positions revealed by letter picks, kept sorted; GuessBackButton rebuilds the board from
    /// these alone.
    /// </summary>
    public List<int> OpenIndices = new List<int>();
    /// <summary>
    /// Revealed positions plus positions typed during a guess; GuessDeleteButton only deletes at a
    /// position listed here.
    /// </summary>
    public List<int> ScrOpenIndices = new List<int>();
    /// <summary>
    /// Lowercase Turkish vowels; letters are lowered with Turkish rules (tr-TR, as Question
    /// upper-cases them) before the lookup, so the list must stay lowercase.
    /// </summary>
    public List<char> VowelLetters = new List<char> { 'a', 'e', 'ı', 'i', 'o', 'ö', 'u', 'ü' };
    /// <summary>
    /// Letters already picked this round, stored as one-char strings; OnClick ignores a repeat
    /// pick.
    /// </summary>
    public List<string> pressedLetter = new List<string>();
    public List<Question> Questions = new List<Question>();

    [Header("Background")]
    public TextAsset Database;

    [Header("Check Booleans")]
    public bool wheelRotate;
    /// <summary>
    /// Active state of silenceObject before guess mode, put back by GuessBackButton.
    /// </summary>
    public bool silenceStatus;

    [Header("Check Variables")]
    public Vector3 downPos;
    /// <summary>
    /// Screen region of downPos, which decides how Update signs the swipe distance.
    /// </summary>
    public Enums.mousePosition curState;
    public Enums.gameStage status;

    [Header("Sounds")]
    public AudioSource opening;
    public AudioSource questionAppear, wheelMove, LetterContain, LetterNotIncluded, QuestionComplete, Claps, Claps2, Fail;

    /// <summary>
    /// Setting it also refreshes PointsText, so PointsText must be assigned before any change;
    /// writing _totalPoints directly would leave the display stale.
    /// </summary>
    public int TotalPoints
    {
        get { return _totalPoints; }
        set
        {
            _totalPoints = value;
            PointsText.text = _totalPoints.ToString();
        }
    }
    [Header("Game Variables")]
    public int curPoints;
    public Question curQuestion;

    //private Vars
    private int _totalPoints;
    /// <summary>
    /// Notification text from before guess mode, restored when guessing is cancelled or fails.
    /// </summary>
    private string savedNotification;
    private Animator myAnimator;
    /// <summary>
    /// Keeps lightsEffect cycling; StartMove clears it once the round starts.
    /// </summary>
    private bool starting;

    public void WheelSpinButton()
    {
        // Passing -1 makes WheelMove wait 1 + (-1)/1.2 ≈ 0.17 s instead of 1 s before it returns
        // to the wheel.
        setWheelPhase(-1);
    }
    public void GuessBackButton()
    {
        // Throws away typed guesses: the board is blanked, then refilled from OpenIndices only,
        // and ScrOpenIndices is reset to the revealed positions.
        ScrOpenIndices.Clear();
        for (int i = 0; i < ScreenLetters.Length; i++)
        {
            ScreenLetters[i] = ' ';
        }
        foreach (int i in OpenIndices)
        {
            ScreenLetters[i] = Qletters[i];
        }
        ScrOpenIndices.AddRange(OpenIndices);
        // Restores what GuessButton saved, so this must only run after GuessButton has stored
        // silenceStatus and savedNotification.
        silenceObject.SetActive(silenceStatus);
        NotificationText.text = savedNotification;

        status = Enums.gameStage.selectLetter;
        GuessButtonGameObject.GetComponentInChildren<Text>().text = "Tahmin\nEt";
        GuessBackButtons.SetActive(false);
        WheelSpinButtonGameObject.SetActive(true);
        // Each key returns to the interactable state and color its guessMode call saved.
        foreach (KeyboardButton key in keys)
            key.normalMode();
        // Revealed stones saved their opened look in Open, so only typed stones go back to blank
        // here.
        foreach (LetterStone letters in QuestionRegion.allLetters)
            letters.SetNative();
    }
    public void GuessDeleteButton()
    {
        // When every blank is already filled, a further key press leaves pointer one past the end;
        // step back onto the last letter.
        if (pointer >= Qletters.Count)
            pointer--;

        // Only a position holding a revealed or typed letter is acted on; a pointer resting on a
        // blank does nothing.
        if (ScrOpenIndices.Contains(pointer))
        {
            // Revealed letters can't be deleted, so skip back over them. Example: typed at 0 and
            // 2, revealed at 1, pointer 2: the first call clears 2 and leaves pointer at 1; the
            // next skips 1 and clears 0.
            while (OpenIndices.Contains(pointer))
            {
                pointer--;
            }
            // Only revealed letters lie before it, so nothing typed is left to delete.
            if (pointer < 0)
            {
                pointer = 0;
                return;
            }
            QuestionRegion.allLetters[pointer].SetNative();
            ScreenLetters[pointer] = ' ';
            ScrOpenIndices.Remove(pointer);
            // Moves to the previous position so repeated presses delete leftwards, held at 0
            // rather than going negative.
            pointer--;
            if (pointer <= 0) pointer = 0;
        }
        
    }
    public void GuessButton()
    {
        // The first press enters guess mode; a press while already guessing submits the board to
        // guessCheck.
        if (status == Enums.gameStage.selectLetter)
        {
            // Every key becomes pressable for typing, even letters already picked; each key saves
            // its previous state first.
            foreach (KeyboardButton key in keys)
                key.guessMode();

            savedNotification = NotificationText.text;
            NotificationText.text = "Şimdi tahminde bulunabilirsiniz. Hata: -1000 puan";
            status = Enums.gameStage.guess;
            GuessButtonGameObject.GetComponentInChildren<Text>().text = "Onayla";
            GuessBackButtons.SetActive(true);
            // Saved before silenceObject is forced on, so GuessBackButton can restore it.
            silenceStatus = silenceObject.activeInHierarchy;
            silenceObject.SetActive(true);
            WheelSpinButtonGameObject.SetActive(false);
        }
        else if (status == Enums.gameStage.guess)
        {
            guessCheck(true);
        }
    }
    /// <summary>
    /// Letter picks pass false for submitted, so a partly opened board costs no points; a submitted
    /// wrong guess costs 1000.
    /// </summary>
    public void guessCheck(bool submitted)
    {
        // Revealed letters come from the upper-cased answer and typed ones from key names, so a
        // match needs identical chars at every position.
        if (new string(ScreenLetters).Equals(new string(Qletters.ToArray())))
        {
            playSound(QuestionComplete);
            endGameCanvas.SetActive(true);
            // Freezing time stops scaled waits; status menu also makes MainMenu ignore Escape, so
            // the end screen can't be paused.
            Time.timeScale = 0;
            status = Enums.gameStage.menu;
            GameCanvas.SetActive(true);
            KeyboardPanel.SetActive(false);
            // Adds this round's total to the stored "chest" total (0 when never set) and reports
            // that running sum, not the round score.
            PlayerPrefs.SetInt("chest", PlayerPrefs.GetInt("chest") + TotalPoints);
            Social.ReportScore(PlayerPrefs.GetInt("chest"), "YOUR_LEADERBOARD_ID",(bool success) => { });
            Admob.showInterstatial();
        }
        else
        {
            if (submitted)
            {
                // No floor is applied, so 500 points become -500 after a wrong guess; the typed
                // letters are then discarded through GuessBackButton.
                TotalPoints -= 1000;
                GuessBackButton();
            }
        }

    }

    #region System Calls
    private void Awake()
    {
        // Questions are read here, before Start runs and before setStartPhase can draw one; the
        // start panel begins opaque and OpenCurtain fades it out.
        Admob = GetComponent<AdmobAds>();
        myAnimator = GetComponent<Animator>();
        ReadQuestions();
        startPanel.color = Color.black;
        StartCoroutine(OpenCurtain());
        StartCoroutine(lightsEffect());
        GameCanvas.SetActive(false);
        MenuCanvas.SetActive(false);
    }
    IEnumerator OpenCurtain()
    {
        var startTime = Time.time;
        while (startPanel.color.a > 0)
        {
            var exp = Time.time - startTime;
            // The fade lasts 1.4 s: after 0.7 s the panel is half transparent, and Lerp clamps
            // past 1 so alpha reaches exactly 0 and the loop ends.
            exp /= 1.4f;
            startPanel.color = Color.Lerp(Color.black, new Color(0, 0, 0, 0), exp);
            yield return new WaitForFixedUpdate();
            if (startPanel.color.a == 0)
                break;
        }
    }

    public void playSound(AudioSource sound)
    {
        // A missing "muted" key reads as 0, so sound plays by default; while muted the clip is not
        // started at all.
        if (PlayerPrefs.GetInt("muted") == 0)
        {
            StartCoroutine(soundFadeInHandle(sound));
        }
    }
    /// <summary>
    /// Starts the clip at zero volume and raises it by 0.01 per fixed step past its configured
    /// volume (0.5 takes about 51 steps), then sets the exact original value back.
    /// </summary>
    IEnumerator soundFadeInHandle(AudioSource sound)
    {
        var savedVolume = sound.volume;
        var tempVolume = 0f;
        sound.Play();
        sound.volume = tempVolume;
        while(tempVolume <= savedVolume)
        {
            tempVolume += 0.01f;
            sound.volume = tempVolume;
            yield return new WaitForFixedUpdate();
        }
        sound.volume = savedVolume;
    }

    public void stopSound(AudioSource sound)
    {
        // Only a playing clip is faded, and only when unmuted; while muted a playing clip is left
        // running.
        if (PlayerPrefs.GetInt("muted") == 0 && sound.isPlaying)
        {
            StartCoroutine(soundFadeOutHandle(sound));
        }
    }
    /// <summary>
    /// After the volume reaches zero and the clip stops, the original volume is put back so the
    /// next playSound fades in to the same level.
    /// </summary>
    IEnumerator soundFadeOutHandle(AudioSource sound)
    {
        var savedVolume = sound.volume;
        var tempVolume = sound.volume;
        while (tempVolume > 0f)
        {
            tempVolume -= 0.01f;
            sound.volume = tempVolume;
            yield return new WaitForFixedUpdate();
        }
        sound.volume = savedVolume;
        sound.Stop();
    }

    /// <summary>
    /// Runs as a coroutine after Awake: the menu appears 0.7 s later and the wheel gets a random
    /// starting angle of 0 to 359 degrees.
    /// </summary>
    IEnumerator Start()
    {
        status = Enums.gameStage.menu;
        myAnimator.Play("gameAwake");
        playSound(opening);
        yield return new WaitForSeconds(0.7f);
        GameCanvas.SetActive(false);
        MenuCanvas.SetActive(true);
        Wheel.transform.Rotate(new Vector3(0, Random.Range(0, 360), 0));
    }
    /// <summary>
    /// Entry point for a new round; StartMove does the rest, and the wheel panel and keyboard stay
    /// hidden until it reaches the spin stage.
    /// </summary>
    public void setStartPhase()
    {
        screenText.SetActive(false);
        GameCanvas.SetActive(true);
        MenuCanvas.SetActive(false);
        stopSound(opening);
        playSound(questionAppear);
        playSound(Claps2);
        StartCoroutine(StartMove());
        WheelPanel.SetActive(false);
        WheelSpinButtonGameObject.SetActive(false);
        KeyboardPanel.SetActive(false);
    }
    /// <summary>
    /// Each half-cycle takes 100 fixed steps at 0.01 per step; starting is only checked after a
    /// full cycle, so the lights finish their current cycle before turning white.
    /// </summary>
    IEnumerator lightsEffect()
    {
        starting = true;
        while (starting)
        {
            var value = 0f;
            while (value < 1f)
            {
                studio1.color = Color.Lerp(Color.white, Color.red, value);
                studio2.color = Color.Lerp(Color.white, Color.blue, value);
                value += 0.01f;
                yield return new WaitForFixedUpdate();
            }
            value = 1f;
            while (value > 0f)
            {
                studio1.color = Color.Lerp(Color.white, Color.red, value);
                studio2.color = Color.Lerp(Color.white, Color.blue, value);
                value -= 0.01f;
                yield return new WaitForFixedUpdate();
            }
        }
        studio1.color = Color.white;
        studio2.color = Color.white;
    }
    IEnumerator StartMove()
    {
        getRandomQuestion();
        // Qletters is read only after QuestionRegion reports completed, so the board positions
        // exist.
        yield return new WaitWhile(() => !QuestionRegion.completed);
        Qletters = QuestionRegion.getLetters();
        // The board starts with every position blank, one per answer letter.
        ScreenLetters = new char[Qletters.Count];
        for (int i = 0; i < ScreenLetters.Length; i++)
        {
            ScreenLetters[i] = ' ';
        }
        // The other stage blocks input during the 2.1 s of camera animation before setSpinPhase
        // enables swiping.
        status = Enums.gameStage.other;
        myAnimator.SetBool("start", true);
        yield return new WaitForSeconds(1.25f);
        myAnimator.Play("Cam2Wheel");
        yield return new WaitForSeconds(0.85f);
        starting = false;
        setSpinPhase();
    }

    public void setSpinPhase()
    {
        WheelPanel.SetActive(true);
        status = Enums.gameStage.spin;
        // Each call starts another CheckDownPosUpdate loop, which then runs for the rest of the
        // game.
        StartCoroutine(CheckDownPosUpdate());
        wheelRotate = false;

    }

    /// <summary>
    /// count sets the delay before the wheel returns, 1 + count/1.2 s, so a miss with count 0 waits
    /// 1 s.
    /// </summary>
    public void setWheelPhase(int count)
    {
        status = Enums.gameStage.other;
        StartCoroutine(WheelMove(count));
    }
    public void setLetterPhase()
    {
        status = Enums.gameStage.other;
        // The stop value is read now, so hits from the following picks are paid at this rate.
        curPoints = WheelPointer.SelectedValue;
        StartCoroutine(LetterMove());
    }

    IEnumerator WheelMove(int count)
    {
        yield return new WaitForSeconds(1f + count / 1.2f);
        WheelPanelText.text = "0";
        myAnimator.Play("Cam2Wheel");
        KeyboardPanel.SetActive(false);
        yield return new WaitForSeconds(0.75f);
        // Swiping works again only after the camera is back on the wheel.
        status = Enums.gameStage.spin;
        WheelPanel.SetActive(true);
    }
    IEnumerator LetterMove()
    {
        myAnimator.Play("Cam2Question");
        WheelPanel.SetActive(false);
        yield return new WaitForSeconds(1.1f);
        // The keyboard takes picks only after the 1.1 s camera move; silenceObject is shown and
        // the spin button hidden until a consonant hits.
        status = Enums.gameStage.selectLetter;
        KeyboardPanel.SetActive(true);
        silenceObject.SetActive(true);
        WheelSpinButtonGameObject.SetActive(false);
        GuessBackButtons.SetActive(false);
        NotificationText.text = "Bir Harf Seçin (Sesli harf 300 puan)";
    }

    public void OnClick(GameObject buttongo)
    {
        // Each key's object name is its letter, and only its first char is used.
        var letter = buttongo.name[0];
        if (status == Enums.gameStage.selectLetter)
        {
            if (curQuestion != null)
            {
                print(letter);
                int count = 0;
                // A letter already picked this round is ignored without any message.
                if (!pressedLetter.Contains(letter.ToString()))
                {
                    if (VowelLetters.Contains(char.ToLower(letter, new System.Globalization.CultureInfo("tr-TR", false))))
                    {
                        // A vowel costs 300 up front and is only bought when the total covers it;
                        // the price is kept even when the letter is absent.
                        if (TotalPoints >= 300)
                        {
                            TotalPoints -= 300;
                            pressedLetter.Add(letter.ToString());
                            buttongo.GetComponent<Button>().interactable = false;
                            // The answer is upper-case and Contains compares exactly, so a hit
                            // needs the key letter in upper case too.
                            if (curQuestion.QuestionText.Contains(letter.ToString()))
                            {
                                List<int> indices = new List<int>();
                                int index = 0;
                                // index counts letters across words with spaces skipped, matching
                                // board positions. Example: for answer "AB CD", letter C gives
                                // index 2.
                                foreach (string word in curQuestion.words)
                                {
                                    foreach (char c in word)
                                    {
                                        if (char.ToUpper(c) == char.ToUpper(letter))
                                        {
                                            indices.Add(index);
                                            ScreenLetters[index] = c;
                                        }
                                        index++;
                                    }

                                }
                                print("chck");
                                OpenIndices.AddRange(indices);
                                OpenIndices.Sort();
                                ScrOpenIndices.AddRange(OpenIndices);

                                var order = 0;
                                // Stones open one after another: the n-th hit waits 0.6·n s in
                                // LetterStone.OpenPhase.
                                foreach (int i in indices)
                                    QuestionRegion.allLetters[i].Open(++order);
                                print(letter + " -> " + indices.Count);
                                foreach (int i in indices)
                                {
                                    print("in " + i);
                                }
                                print("end");
                                count = indices.Count;
                                // Pay is wheel value times hits, e.g. 500 × 3 = 1500; for a vowel
                                // this comes on top of the 300 already paid.
                                var kazanılan = curPoints * count;
                                TotalPoints += kazanılan;
                                playSound(LetterContain);
                                NotificationText.text = letter.ToString() + " Harfi " + count + " tane bulunuyor. (" + kazanılan + " eklendi.) Sesli harf 300 puan";
                                // Checks for a win, since a pick can fill the last blank; with
                                // false a non-match costs nothing.
                                guessCheck(false);
                            }
                            else
                            {
                                playSound(LetterNotIncluded);
                                NotificationText.text = letter.ToString() + " Harfi Bulunamadı!";
                                // count is still 0 here, so WheelMove waits 1 s before the wheel
                                // returns.
                                setWheelPhase(count);
                            }
                        }
                        else if (silenceObject.activeInHierarchy)
                        {
                            NotificationText.text = "Puanınız yetersiz. Sessiz harf seçin, çarkı çevirin veya tahmin edin.";

                        }
                        else
                            NotificationText.text = "Puanınız yetersiz. Çarkı çevirin veya tahmin edin.";
                    }
                    else
                    {
                        // Consonants are free; the key is disabled at once so it can't be picked
                        // again.
                        pressedLetter.Add(letter.ToString());
                        buttongo.GetComponent<Button>().interactable = false;
                        if (curQuestion.QuestionText.Contains(letter.ToString()))
                        {
                            List<int> indices = new List<int>();
                            int index = 0;
                            foreach (string word in curQuestion.words)
                            {
                                foreach (char c in word)
                                {
                                    if (char.ToUpper(c) == char.ToUpper(letter))
                                    {
                                        indices.Add(index);
                                        ScreenLetters[index] = c;
                                    }
                                    index++;
                                }

                            }
                            print("chck");
                            OpenIndices.AddRange(indices);
                            OpenIndices.Sort();
                            ScrOpenIndices.AddRange(OpenIndices);
                            var order = 0;
                            foreach (int i in indices)
                                QuestionRegion.allLetters[i].Open(++order);
                            print(letter + " -> " + indices.Count);
                            foreach (int i in indices)
                            {
                                print("in " + i);
                            }
                            print("end");
                            count = indices.Count;
                            var kazanılan = curPoints * count;
                            TotalPoints += kazanılan;
                            playSound(LetterContain);
                            NotificationText.text = letter.ToString() + " Harfi " + count + " tane bulunuyor. (" + kazanılan + " puan eklendi.)";
                            // After a consonant hit the player may spin again, and silenceObject
                            // is hidden.
                            WheelSpinButtonGameObject.SetActive(true);
                            silenceObject.SetActive(false);
                            guessCheck(false);

                        }
                        else
                        {
                            playSound(LetterNotIncluded);
                            NotificationText.text = letter.ToString() + " Harfi Bulunamadı!";
                            setWheelPhase(count);
                        }

                    }
                }
            }
        }
        else if (status == Enums.gameStage.guess)
        {
            // Guess mode types into the first blank from the left; with no blank left, pointer
            // ends at the length and the press is ignored. Example: a board of K, blank, T puts
            // the letter at 1.
            pointer = 0;
            foreach (char i in ScreenLetters)
            {
                if (i.Equals(' '))
                    break;
                pointer++;
            }
            if (pointer < ScreenLetters.Length)
            {
                QuestionRegion.allLetters[pointer].setScrLetter(letter);
                ScreenLetters[pointer] = letter;
                ScrOpenIndices.Add(pointer);
                ScrOpenIndices.Sort();
            }
        }
    }
    private void getRandomQuestion()
    {
        // The int max is exclusive, so every question can be drawn; Questions must not be empty.
        int randIndex = UnityEngine.Random.Range(0, Questions.Count);
        curQuestion = Questions[randIndex];
        CatText.text = "Kategori: \n" + curQuestion.Category;
        QuestionRegion.setQuestion(curQuestion);

    }
    private void ReadQuestions()
    {
        // Each line must hold "text,category": a line without a comma, an empty one included,
        // throws, and fields after the second are ignored.
        StringReader sr = new StringReader(Database.text);
        var line = string.Empty;
        while ((line = sr.ReadLine()) != null)
        {
            var str = line.Split(',');
            Questions.Add(new Question(str[0], str[1]));
        }
        sr.Close();
    }
    IEnumerator startRotate(float speed)
    {
        // distance is in screen pixels; a quarter of it is the spin speed, and its sign gives the
        // direction.
        speed /= 4f;
        print("d " + speed);
        int dir = 1;
        if (speed < 0)
        {
            dir = -1;
            speed *= -1;
        }
        // Swipes shorter than 16 pixels (speed 4) are ignored, and so is any swipe while a spin is
        // running.
        if (speed > 4f && !wheelRotate)
        {
            wheelRotate = true;
            playSound(wheelMove);
            // Degrees per fixed step are clamped to 10–15, so swipe strength only matters within
            // that range.
            speed = Mathf.Clamp(speed, 10f, 15f);
            float rand = UnityEngine.Random.Range(2f, 3f);
            // i ramps from 0 to 1 over the first 100 fixed steps to ease the wheel up to full
            // speed, which then runs until a random 2–3 s have passed.
            var i = 0f;
            var startTime = Time.time;
            while (Time.time < startTime + rand)
            {
                Wheel.transform.Rotate(new Vector3(0, speed * i * dir, 0));
                yield return new WaitForFixedUpdate();
                if (i < 1)
                    i += 0.01f;
            }
            i = 20f;
            var lowerspeed = 1f;
            while (lowerspeed > 0)
            {
                // Slow-down: at i = 20 the factor is 1/log30(4) − 1.5 ≈ 0.95; it reaches 0 when
                // i/5 = 30^(2/3) ≈ 9.65, i ≈ 48, so about 280 more steps.
                lowerspeed = speed * (1 / Mathf.Log(i / 5f, 30f) - 1.5f);
                Wheel.transform.Rotate(new Vector3(0, lowerspeed * dir, 0));
                yield return new WaitForFixedUpdate();
                if (i > 0)
                    i += 0.1f;
            }
            // Any value other than 0 and -1 leads to letter picking; for 0 or -1 status stays
            // spin, so the player can swipe again.
            if (WheelPointer.SelectedValue != -1 && WheelPointer.SelectedValue != 0)
            {
                setLetterPhase();
            }
            if (WheelPointer.SelectedValue == -1)
            {
                // -1 wipes a positive total, and a negative total is kept.
                if (TotalPoints > 0)
                    TotalPoints = 0;
                playSound(Fail);
            }
            // Cleared only once a spin has finished, which allows swipes again.
            wheelRotate = false;
            print((Time.time - startTime));
        }
    }
    IEnumerator CheckDownPosUpdate()
    {
        // Each pass shows the pointer's current label on the wheel panel, and the loop pauses
        // whenever status leaves spin.
        WheelPanelText.text = "-";
        while (true)
        {
            yield return new WaitUntil(() => status == Enums.gameStage.spin);
            WheelPanelText.text = WheelPointer.SelectedText;
            if (Input.GetKey(KeyCode.Mouse0))

            {
                // While held, downPos moves to the current point on each pass, so the release
                // distance in Update covers only the last stretch of the drag and a quick flick
                // counts more than a slow drag.
                downPos = Input.mousePosition;
                // The regions split at 38% of the screen height and 60% of its width.
                if (downPos.y < Screen.height * 0.38f)
                {
                    if (downPos.x < Screen.width * 0.6f)
                        curState = Enums.mousePosition.downleft;
                    else
                        curState = Enums.mousePosition.downright;
                }
                else
                {
                    if (downPos.x < Screen.width * 0.6f)
                        curState = Enums.mousePosition.upleft;
                    else
                        curState = Enums.mousePosition.upright;
                }
            }
            // Samples every 8 fixed steps, 0.16 s with a 0.02 s fixed step.
            yield return new WaitForSeconds(Time.fixedDeltaTime * 8);
        }
    }
    void Update()
    {
        // Swipes count only in the spin stage.
        if (status == Enums.gameStage.spin)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                downPos = Input.mousePosition;
                if (downPos.y < Screen.height * 0.38f)
                {
                    if (downPos.x < Screen.width * 0.6f)
                        curState = Enums.mousePosition.downleft;
                    else
                        curState = Enums.mousePosition.downright;
                }
                else
                {
                    if (downPos.x < Screen.width * 0.6f)
                        curState = Enums.mousePosition.upleft;
                    else
                        curState = Enums.mousePosition.upright;
                }
            }
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                Vector3 upPos = Input.mousePosition;
                // Unsigned length; the branches below give it a sign from the start region and the
                // main axis of the drag.
                float distance = Vector3.Distance(downPos, upPos);


                // Each region gives a drag that turns clockwise around the split point a positive
                // sign. Example: from upper left, a mostly rightward drag stays positive, and a
                // mostly downward one turns negative.
                if (curState.Equals(Enums.mousePosition.upleft))
                {
                    if (Mathf.Abs(downPos.x - upPos.x) < Mathf.Abs(downPos.y - upPos.y))
                    {
                        if (downPos.y > upPos.y)
                            distance *= -1;
                    }
                    else
                    {
                        if (downPos.x > upPos.x)
                            distance *= -1;

                    }
                }
                else if (curState.Equals(Enums.mousePosition.downleft))
                {

                    if (Mathf.Abs(downPos.x - upPos.x) > Mathf.Abs(downPos.y - upPos.y))
                    {
                        if (downPos.x < upPos.x)
                            distance *= -1;
                    }
                    else
                    {
                        if (downPos.y > upPos.y)
                            distance *= -1;

                    }
                }
                else if (curState.Equals(Enums.mousePosition.upright))
                {
                    if (Mathf.Abs(downPos.x - upPos.x) > Mathf.Abs(downPos.y - upPos.y))
                    {
                        if (downPos.x > upPos.x)
                            distance *= -1;
                    }
                    else
                    {
                        if (downPos.y < upPos.y)
                            distance *= -1;

                    }
                }
                else if (curState.Equals(Enums.mousePosition.downright))
                {
                    if (Mathf.Abs(downPos.x - upPos.x) < Mathf.Abs(downPos.y - upPos.y))
                    {
                        if (downPos.y < upPos.y)
                            distance *= -1;
                    }
                    else
                    {
                        if (downPos.x < upPos.x)
                            distance *= -1;

                    }
                }
                // Started even for short swipes; startRotate itself drops them.
                StartCoroutine(startRotate(distance));
            }
        }
    }
    #endregion
}
