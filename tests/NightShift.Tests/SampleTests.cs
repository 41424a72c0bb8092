using TMPro;
using UnityEngine;
using Xunit;

public class SampleTests : GameTest
{
    static void Command(string line)
    {
        Assert.True(Program.Run(line.Split(' ')));
    }

    [Fact]
    public void GameOverShowsStaticThenReturnsToTheMenu()
    {
        Engine.LoadFirstScene("GameOver");
        GameOver gameOver = Get<GameOver>("GameOver");
        Engine.Advance(0.04f);
        Assert.Same(gameOver.staticFrames[1], gameOver.deathStatic.texture);
        Engine.Advance(9.8f);
        Assert.Equal("GameOver", Scene());
        Engine.Advance(0.2f);
        Assert.Equal("MainMenu", Scene());

        Engine.LoadFirstScene("GameOver");
        Engine.PressKey(KeyCode.Return);
        Engine.Advance(0.1f);
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void ThePhoneNumberValidatorFormatsDigitsAndRefusesTheRest()
    {
        Engine.LoadFirstScene("TMP_Examples");
        Command("type PhoneNumberInput 12a3-45 67890");
        Assert.Equal("(123) 456-7890", Get<TMP_InputField>("PhoneNumberInput").text);
    }

    [Fact]
    public void TheDropdownSampleShowsBothValuesOrAnError()
    {
        Engine.LoadFirstScene("TMP_Examples");
        Command("button DropdownSample OnButtonClick");
        Assert.Equal("Error: Please make a selection", Get<TMP_Text>("SelectedValues").text);
        Command("select DropdownWithoutPlaceholder 2");
        Command("select DropdownWithPlaceholder 0");
        Command("button DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n2 - 0", Get<TMP_Text>("SelectedValues").text);
    }
}
