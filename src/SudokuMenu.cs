using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SudokuMenu : MonoBehaviour
{
    [SerializeField] private Button runTestsButton;
    [SerializeField] private Button runTestButton;
    [SerializeField] private InputField path;


    [SerializeField] private External external;
    [SerializeField] private SudokuGrid grid;

    private string studentID;
    private void OnValidate()
    {
        external = GetComponent<External>();
    }

    private void Start()
    {
        // Registered once at play time, as the scene keeps no handler.
        external.processExited += () => { runTestsButton.interactable = false; runTestButton.interactable = false; };
    }

    public void Randomize()
    {
        external.RunTest();
    }

    public void Load()
    {
        studentID = external.Load(path.text);

        if (studentID != null) {
            runTestsButton.interactable = true;
            runTestButton.interactable = true;
        }
        else {
            runTestsButton.interactable = false;
            runTestButton.interactable = false;
        }
    }

    public void Run()
    {
        runTestButton.interactable = false;
        runTestsButton.interactable = false;

        external.RunTests();

        // Set after the run starts; each click replaces the earlier handler, so a run writes one line.
        external.testsCompleted = (solved) => { File.AppendAllText("results.txt", studentID+":"+solved+"\n"); };
    }

    public void Exit()
    {
        UnityEngine.Application.Quit();
    }
}
