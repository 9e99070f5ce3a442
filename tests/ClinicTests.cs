/*
 * Covers the clinic scenario and its mini-games: medicine quiz, typed conversation, blood pressure
 * pump, shock timing, X-ray sweep, MRI scan, bomb bar and medicine drag-and-drop. Tests build or
 * look up the components, call their public handlers or send them messages, then step time with
 * Run. They then read fill amounts, texts, button states and event counts. Many expected numbers
 * are rates per second or per 0.02 second frame, so changing a script's timer or speed shifts them
 * in step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ClinicTests : GameTest
{
    /// <summary>
    /// Reads the TextNumber of the button or its first active child. The quiz uses it as an index
    /// into MedicineCorrectOrder, and 0 marks the right answer.
    /// </summary>
    static int Number(Button b) => b.GetComponentInChildren<TextNumber>().number;

    [Fact]
    public void RightMedicineRunsTheScenarioNextAction()
    {
        // Timeline from Load: Loading shows at 3 s and goes at 4 s, with the walking patient
        // talking and the player UI hidden. The clinic opens at 6 s and the question is up by 7.8
        // s.
        Load(1, level: 1);
        var quiz = Find<QuestionAnswer>("Clinic Scenario");
        Run(3f);
        Assert.True(Shown("Loading"));
        Run(1f);
        Assert.False(Shown("Loading"));
        Assert.True(quiz.WalkingPatient.GetComponent<Animator>().GetBool("InfTalk"));
        Assert.False(Shown("PlayerUI"));
        Run(2f);
        Assert.True(Shown("Clinic"));
        // Two buttons, sorted by number: the first carries 0 and the other a value from 1 to 3.
        // Each label is the MedicineCorrectOrder entry at its number.
        var buttons = Gm.ClinicBtn.OrderBy(Number).ToArray();
        Assert.Equal(0, Number(buttons[0]));
        Assert.InRange(Number(buttons[1]), 1, 3);
        Assert.Equal(buttons.Select(b => Gm.MedicineCorrectOrder[Number(b)]), buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Run(1.8f);
        Assert.Equal(quiz.PatientQuestion, Find<Text>("Question").text);
        // The hint pulses only the correct button, and disabling the quiz stops every pulse.
        Gm.HintHelp();
        Assert.Equal(new[] { true, false }, buttons.Select(b => b.GetComponent<TweenScale>().enabled));
        quiz.enabled = false;
        Assert.All(Gm.ClinicBtn, b => Assert.False(b.GetComponent<TweenScale>().enabled));
        // Choosing the 0 button locks both buttons. The clinic closes behind Loading 3 s later,
        // and 2 s after that the minimap canvas is back with one mission complete.
        Gm.CheckAnswer(buttons[0].gameObject);
        Assert.All(Gm.ClinicBtn, b => Assert.False(b.interactable));
        Run(3f);
        Assert.True(!Shown("Clinic") && Shown("Loading"));
        Run(2f);
        Assert.True(!Shown("Loading") && Find<Canvas>("MiniMap").enabled);
        Assert.Equal(1, Gm.MissionsCompleted);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WrongMedicineUpsetsThePatientAndClosesTheClinic(bool sitting)
    {
        Load(1, level: 1);
        var quiz = Find<QuestionAnswer>("Clinic Scenario");
        // The sitting case supplies a separate inactive patient. After 6.1 s the walking patient
        // stays hidden, and the wrong reaction plays on the sitting one.
        if (sitting)
        {
            quiz.SittingPatient = Make("SittingPatient", null, false);
            quiz.SittingPatient.AddComponent<Animator>();
            quiz.SittingPatient.AddComponent<PlayAnimationScript>();
        }
        var wrongAnswer = Counter(Gm.Wrong_Answer);
        Run(6.1f);
        Assert.Equal(!sitting, quiz.WalkingPatient.activeSelf);
        // Any button whose number is not 0 is wrong. Unlike the right answer, this closes the
        // clinic at once and fires Wrong_Answer once.
        Gm.CheckAnswer(Gm.ClinicBtn.First(b => Number(b) != 0).gameObject);
        var patient = sitting ? quiz.SittingPatient : quiz.WalkingPatient;
        Assert.True(patient.GetComponent<Animator>().GetBool("Wrong"));
        Assert.Equal(1, wrongAnswer());
        Assert.All(Gm.ClinicBtn, b => Assert.False(b.interactable));
        Assert.False(Shown("Clinic"));
    }

    [Fact]
    public void ConversationTypesEachLineThenFinishesBehindTheLoading()
    {
        Load(1);
        // The conversation starts inactive and is activated only after its writer and lines are
        // filled in.
        var convo = Make("Convo", null, false);
        var writer = convo.AddComponent<WriteMyText>();
        (writer.StartInStarting, writer.BTNs, writer.Skip) = (false, new[] { Scenes.MakeButton("Next", null) }, Scenes.MakeButton("Skip", null));
        var lines = convo.AddComponent<AllConversations>();
        (lines.Conversation, lines.Convo, lines.Loading) = (new[] { "Hi", "Bye" }, convo.AddComponent<Text>(), Gm.Loading);
        var finish = Counter(lines.Finish_Convo);
        convo.SetActive(true);
        // One frame types H with Next disabled. By 0.14 s all of Hi is out, Next is enabled and
        // Skip is hidden.
        Run(0.02f);
        Assert.Equal("H", lines.Convo.text);
        Assert.False(writer.BTNs[0].interactable);
        Run(0.12f);
        Assert.Equal("Hi", lines.Convo.text);
        Assert.True(writer.BTNs[0].interactable);
        Assert.False(Shown("Skip"));
        // next moves on to Bye. Calling it on the last line shows Loading, and 2 s later
        // Finish_Convo has fired once with Loading gone.
        lines.next();
        Run(0.2f);
        Assert.Equal("Bye", lines.Convo.text);
        lines.next();
        Assert.True(Shown("Loading"));
        Run(2f);
        Assert.Equal(1, finish());
        Assert.False(Shown("Loading"));
    }

    [Fact]
    public void SkipTypesTheRestOfTheLineFaster()
    {
        Load(1);
        var line = Make("Line", null, false);
        var writer = line.AddComponent<WriteMyText>();
        (writer.obj, writer.text, writer.speed, writer.Skip) = (line.AddComponent<Text>(), "Hello", 0.05f, Scenes.MakeButton("Skip", null));
        line.SetActive(true);
        Run(0.04f);
        Assert.Equal("H", writer.obj.text);
        // After ChangeValue the Skip button is off and letters come faster than 0.05 s apart: He
        // by 0.08 s and Hel by 0.10 s.
        writer.ChangeValue();
        Assert.False(writer.Skip.interactable);
        Run(0.04f);
        Assert.Equal("He", writer.obj.text);
        Run(0.02f);
        Assert.Equal("Hel", writer.obj.text);
    }

    [Fact]
    public void BloodPressureDrainsSlowlyInTheMiddleAndCompletesOnce()
    {
        Load(1);
        var pump = Make("Pump").AddComponent<BloodPressure>();
        (pump.Bar, pump.pumpBTN, pump.HintClose) = (Make("Bar").AddComponent<Image>(), Scenes.MakeButton("PumpBtn", null), Make("Hint"));
        // From empty, a press adds 0.1 and each 0.02 s frame drains 0.005, giving 0.1 and then
        // 0.095.
        pump.Bar.fillAmount = 0;
        var done = Counter(pump.Mission_Completed);
        Run(0.02f);
        pump.PumpPressure();
        Assert.Equal(0.1f, pump.Bar.fillAmount, 4);
        Run(0.02f);
        Assert.Equal(0.095f, pump.Bar.fillAmount, 4);
        // Nine more presses take the bar to 0.995. On the next frame the pump button is disabled
        // and the hint hidden.
        for (int i = 0; i < 9; i++) pump.PumpPressure();
        Run(0.02f);
        Assert.False(pump.pumpBTN.interactable);
        Assert.False(Shown("Hint"));
        // Three seconds later the bar is between 0.3 and 0.5 and drains only 0.001 per frame.
        // After another 3.5 s it drains 0.005 per frame again, and it ends at exactly 0 with one
        // completion.
        Run(3f);
        float before = pump.Bar.fillAmount;
        Run(0.02f);
        Assert.InRange(before, 0.3f, 0.5f);
        Assert.Equal(0.001f, before - pump.Bar.fillAmount, 4);
        Run(3.5f);
        before = pump.Bar.fillAmount;
        Run(0.02f);
        Assert.Equal(0.005f, before - pump.Bar.fillAmount, 4);
        Run(10f);
        Assert.Equal(0, pump.Bar.fillAmount);
        Assert.Equal(1, done());
    }

    [Fact]
    public void ShocksCountOnlyInsideTheNarrowingWindow()
    {
        Load(1);
        var machine = Make("Shocks");
        machine.AddComponent<Animation>();
        var shocks = machine.AddComponent<Shocks>();
        (shocks.Push, shocks.FillingBar, shocks.limitbar, shocks.Patient) = (Scenes.MakeButton("Push", null), Make("Fill").AddComponent<Image>(), Make("Limit").AddComponent<Image>(), Make("Patient"));
        shocks.Patient.AddComponent<Animator>();
        // The limit bar starts 60 high. The fill starts empty and rises to about half in 3 s.
        shocks.limitbar.rectTransform.sizeDelta = new Vector2(100, 60);
        shocks.FillingBar.fillAmount = 0;
        var complete = Counter(shocks.MissionComplete);
        Run(3f);
        Assert.InRange(shocks.FillingBar.fillAmount, 0.48f, 0.53f);
        // A push at 0.9 lies outside the window from 0.45 to 0.75. The fill stays 0.9 and Push is
        // off for one second.
        shocks.FillingBar.fillAmount = 0.9f;
        shocks.PushEvent();
        Assert.Equal((0.45f, 0.75f, 0.9f), (shocks.LValue, shocks.UValue, shocks.FillingBar.fillAmount));
        Assert.False(shocks.Push.interactable);
        Run(1f);
        Assert.True(shocks.Push.interactable);
        // Four pushes at 0.6 fall inside the window. They complete the mission once, start the
        // machine's Animation, narrow the window to 0.54 to 0.66 and shrink the limit bar from 60
        // to 15.
        for (int hit = 1; hit <= 4; hit++)
        {
            shocks.FillingBar.fillAmount = 0.6f;
            shocks.PushEvent();
        }
        Assert.NotNull(machine.GetComponent<Animation>().playing);
        Assert.Equal(0.54f, shocks.LValue, 4);
        Assert.Equal(0.66f, shocks.UValue, 4);
        Assert.Equal(15, shocks.limitbar.rectTransform.sizeDelta.y);
        Assert.Equal(1, complete());
        shocks.Seizure();
        Assert.True(shocks.Patient.GetComponent<Animator>().GetBool("Shocks"));
    }

    [Fact]
    public void XRaySweepsThreeTimesThenRevealsTheSkeleton()
    {
        Load(1);
        var scan = Make("Scan");
        scan.AddComponent<Image>();
        var xray = scan.AddComponent<XRAY>();
        (xray.Skin, xray.Skeleton) = (Make("Skin").AddComponent<Image>(), Make("Skeleton").AddComponent<Image>());
        // The scan starts at y 240. The loop steps frames until three sweeps are counted, and the
        // lowest y must reach -246 with the skin fully filled.
        scan.transform.localPosition = new Vector3(0, 240, 0);
        xray.Skeleton.fillAmount = 0;
        float lowest = 0;
        while (xray.count < 3)
        {
            Run(0.02f);
            lowest = System.Math.Min(lowest, scan.transform.localPosition.y);
        }
        Assert.Equal((-246f, 1f), (lowest, xray.Skin.fillAmount));
        // The skeleton then fills as the skin empties, the two summing to 1: 0.042 after 0.2 s,
        // and 1 with the scan image disabled 5 s later.
        Run(0.2f);
        Assert.Equal(0.042f, xray.Skeleton.fillAmount, 3);
        Assert.Equal(1, xray.Skin.fillAmount + xray.Skeleton.fillAmount, 3);
        Run(5f);
        Assert.False(scan.GetComponent<Image>().enabled);
        Assert.Equal(1, xray.Skeleton.fillAmount);
    }

    [Fact]
    public void MriScansForwardThenBackThenMovesOn()
    {
        Load(1);
        var mri = Make("MRI");
        var clip = mri.AddComponent<Animation>();
        var scanner = mri.AddComponent<DoctorEquipmentPerform>();
        (scanner.operate, scanner.Loading) = (Scenes.MakeButton("Operate", null), Gm.Loading);
        var next = Counter(scanner.Next_Mission);
        Run(0.02f);
        // MRIScan plays MRIMove forward at speed 1, and Stop pauses it at speed 0.
        // AnimationComplete then disables the operate button and its raycasts for 3 s.
        scanner.MRIScan();
        Assert.Equal(("MRIMove", 1f), (clip.playing, clip["MRIMove"].speed));
        scanner.Stop();
        Assert.Equal(0, clip["MRIMove"].speed);
        mri.SendMessage("AnimationComplete");
        Assert.False(scanner.operate.interactable || scanner.operate.GetComponent<Image>().raycastTarget);
        Run(3f);
        Assert.True(scanner.operate.interactable && scanner.operate.GetComponent<Image>().raycastTarget);
        // The second scan runs MRIMove backwards at -1. AnimationCompleteEnd stops it, disables
        // the button and shows Loading, and Next_Mission fires 2 s later.
        scanner.MRIScan();
        Assert.Equal(-1, clip["MRIMove"].speed);
        mri.SendMessage("AnimationCompleteEnd");
        Assert.Equal(0, clip["MRIMove"].speed);
        Assert.False(scanner.operate.interactable);
        Assert.True(Shown("Loading"));
        Run(2f);
        Assert.False(Shown("Loading"));
        Assert.Equal(1, next());
        // XRAYDone raises Next_Mission again after 2 s. The human animation pair sets and then
        // clears Work on the character's Animator.
        scanner.XRAYDone();
        Run(2f);
        Assert.Equal(2, next());
        scanner.HumanAnimationPlay(Gm.Character);
        Assert.True(Gm.Character.GetComponent<Animator>().GetBool("Work"));
        scanner.HumanAnimationEnd(Gm.Character);
        Assert.False(Gm.Character.GetComponent<Animator>().GetBool("Work"));
    }

    [Fact]
    public void BombFillsWhileHeldAndPlantsOnce()
    {
        Load(1);
        var bomb = Make("Bomb").AddComponent<BombBar>();
        (bomb.BombPlantBar, bomb.Character) = (Make("BombBar", null, false).AddComponent<Image>(), Gm.Character);
        bomb.BombPlantBar.fillAmount = 0;
        var planted = Counter(bomb.Bomb_Trigger);
        var work = Gm.Character.GetComponent<Animator>();
        // Holding shows the bar and sets Work, filling at 0.05 a second. Releasing hides the bar
        // and clears Work.
        bomb.BombPress();
        Assert.True(Shown("BombBar") && work.GetBool("Work"));
        Run(1f);
        Assert.Equal(0.05f, bomb.BombPlantBar.fillAmount, 4);
        bomb.BombNotPress();
        Assert.False(Shown("BombBar") || work.GetBool("Work"));
        Run(1f);
        // With the bar released, the 0.04 s after pressing B raise the fill only from 0.05 to
        // 0.051.
        Host.Press(KeyCode.B);
        Run(0.04f);
        Assert.Equal(0.051f, bomb.BombPlantBar.fillAmount, 4);
        // Pressed again at 0.9995, the bar completes within 0.2 s, plants once and hides.
        bomb.BombPress();
        bomb.BombPlantBar.fillAmount = 0.9995f;
        Run(0.2f);
        Assert.Equal(1, planted());
        Assert.False(Shown("BombBar") || work.GetBool("Work"));
    }

    [Fact]
    public void DropCountsOnlyTheRequiredMedicine()
    {
        Load(1);
        // The slot starts inactive at alpha 0.2 and is activated only after its fields are set.
        var slot = Make("Slot", null, false);
        var slotImage = slot.AddComponent<Image>();
        slotImage.color = new Color(1, 1, 1, 0.2f);
        var drop = slot.AddComponent<DropMe>();
        (drop.requiredImageID, drop.containerImage, drop.receivingImage) = (2, Make("Container").AddComponent<Image>(), Make("Receiver").AddComponent<Image>());
        drop.containerImage.color = Color.black;
        slot.SetActive(true);
        // Makes a pill with a sprite, adds a DragMe carrying id unless id is null, and returns it
        // as the dragged object of a pointer event.
        PointerEventData Drag(int? id)
        {
            var pill = Make("Pill");
            pill.AddComponent<Image>().sprite = new Sprite();
            if (id != null) pill.AddComponent<DragMe>().imageID = id.Value;
            return new PointerEventData { pointerDrag = pill };
        }
        // Hovering highlights the container only for a pill carrying a DragMe, and leaving
        // restores black.
        drop.OnPointerEnter(Drag(null));
        Assert.Equal(Color.black, drop.containerImage.color);
        drop.OnPointerEnter(Drag(2));
        Assert.Equal(drop.highlightColor, drop.containerImage.color);
        drop.OnPointerExit(Drag(2));
        Assert.Equal(Color.black, drop.containerImage.color);
        // A wrong id, or no DragMe, delivers nothing. The right pill counts once even when dropped
        // twice, raises the slot to alpha 1 and passes its sprite to the receiving image.
        drop.OnDrop(Drag(3));
        drop.OnDrop(Drag(null));
        Assert.Equal(0, Gm.BoxesDelivered);
        var right = Drag(2);
        drop.OnDrop(right);
        drop.OnDrop(right);
        Assert.Equal(1, Gm.BoxesDelivered);
        Assert.Equal(1, slotImage.color.a);
        Assert.Same(right.pointerDrag.GetComponent<Image>().sprite, drop.receivingImage.sprite);
    }
}
