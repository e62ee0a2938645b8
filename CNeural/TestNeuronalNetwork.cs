using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using CStock;
namespace CNeural
{
    /// <summary>
    /// This class is a simple example how to use a neural network.
    /// </summary>
    [Serializable]
    public class TestNeuronalNetwork : ISerializable, IDisposable
    {
        protected int updateInterval;
        protected NetworkBackPropagation network;
        private IProgramContext programContext;
        private string resultString;
        public TestNeuronalNetwork(IProgramContext dh)
            : this()
        {
            programContext = dh;
            resultString = string.Empty;
            // This NNSimple is local and only tested here; the network field stays null until
            // TrainNetworkNeural, the setter or deserialization assigns it.
            NNSimple nnSimple = new NNSimple();
            nnSimple.NumberNodeInput = 2;
            nnSimple.NumberNodesHidden = 2;
            nnSimple.NumberNodesOutput = 1;
            nnSimple.NumberPatterns = 4;
            nnSimple.Test();
        }

        // Flag: Has Dispose already been called?
        protected bool isDisposed = false;

        public TestNeuronalNetwork()
        {
        }
        public void Dispose()
        {
            if (!isDisposed)
            {
                if (network != null)
                {
                    // Removing the handlers stops the network from holding a reference to this
                    // instance through its event delegates.
                    network.LearningFinished -= new EventHandler(OnLearningFinished);
                    network.StepFinished -= new EventHandler(OnStepFinished);
                }
                GC.SuppressFinalize(this);
                isDisposed = true;
            }
        }

        ~TestNeuronalNetwork()
        {
        }


        /// <summary>
        /// The neural network which is used for pattern recognizing.
        /// </summary>
        [Description("The neural network which is used for pattern recognizing."),
        Category("Data")]
        public NetworkBackPropagation NetworkNeural
        {
            get { return network; }
            set { network = value; }
        }
        /// <summary>
        /// Create of all patterns which are used to learn a specific return value.
        /// </summary>
        private void CreateLearnPatterns()
        {
            NeuralPatternList patLst;
            ArrayList inputLst;
            ArrayList outputLst;
            NeuralPattern pattern;
            // The four patterns form the truth table of logical OR: the output is 0 only when both
            // inputs are 0.
            patLst = new NeuralPatternList();
            inputLst = new ArrayList();
            inputLst.Add((double)0);
            inputLst.Add((double)0);
            outputLst = new ArrayList();
            outputLst.Add((double)0);
            pattern = new NeuralPattern(inputLst, outputLst);
            patLst.Add(pattern);
            inputLst = new ArrayList();
            inputLst.Add((double)0);
            inputLst.Add((double)1);
            outputLst = new ArrayList();
            outputLst.Add((double)1);
            pattern = new NeuralPattern(inputLst, outputLst);
            patLst.Add(pattern);
            inputLst = new ArrayList();
            inputLst.Add((double)1);
            inputLst.Add((double)0);
            outputLst = new ArrayList();
            outputLst.Add((double)1);
            pattern = new NeuralPattern(inputLst, outputLst);
            patLst.Add(pattern);
            inputLst = new ArrayList();
            inputLst.Add((double)1);
            inputLst.Add((double)1);
            outputLst = new ArrayList();
            outputLst.Add((double)1);
            pattern = new NeuralPattern(inputLst, outputLst);
            patLst.Add(pattern);
            network.TrainingPatterns = patLst;
        }
        /// <summary>
        /// It train the network with given patterns.
        /// </summary>
        public void TrainNetworkNeural()
        {
            network = new NetworkBackPropagation();
            // Each call builds a fresh network and subscribes to it; Dispose detaches the handlers
            // only from the network held at that moment.
            network.LearningFinished += new EventHandler(OnLearningFinished);
            network.StepFinished += new EventHandler(OnStepFinished);
            network.NumberOfHiddenLayers = 1;
            // The 2 and 1 must stay in step with the two input values and one output value of each
            // pattern built in CreateLearnPatterns.
            network.InitializeNewNetwork(2, 2, 1);
            network.ErrorLimit = 0.0001f;
            network.Momentum = 0.9f;
            network.LearnRate = 0.5f;
            network.MaximumIterations = 10000;
            network.Connect();
            // CreateLearnPatterns writes to network.TrainingPatterns, so it must run after the
            // network is created above and before TrainNetwork.
            CreateLearnPatterns();
            network.TrainNetwork();
        }

        /// <summary>
        /// It starts a simulation run with the current weightning matrix of the netwok.
        /// </summary>
        public void SimulateTest()
        {
            ArrayList inputLst;
            ArrayList outputLst;
            NeuralPattern pattern;
            inputLst = new ArrayList();
            inputLst.Add((double)0);
            inputLst.Add((double)0);
            outputLst = new ArrayList();
            outputLst.Add((double)0);
            pattern = new NeuralPattern(inputLst, outputLst);
            // Needs network to be assigned first, otherwise this throws a NullReferenceException.
            network.SimulateNetwork(pattern);
            ArrayList result = network.GetSimulationResults();
            for (int i = 0; i < result.Count; i++)
            {
                Debug.WriteLine("SimulationResults " + result[i].ToString());
            }
        }
        /// <summary>
        /// It stops a current learning phase of the neural network.
        /// </summary>
        public void StopTraining()
        {
            // Like SimulateTest, this needs a network to be assigned first.
            this.NetworkNeural.IsLearning = false;
        }

        /// <summary>
        /// This method is called if the learning process is finished.
        /// </summary>
        private void OnLearningFinished(object sender, EventArgs e)
        {
            Debug.WriteLine("Training finished.", "Information");
            ArrayList result = network.GetTrainingResults();
            Debug.WriteLine("TrainingIterations " + network.LearnIterations.ToString());
        }
        /// <summary>
        /// This method is called after every learning step of the network.
        /// </summary>
        private void OnStepFinished(object sender, EventArgs e)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match the ones read in the serialization constructor; programContext
            // and resultString are not stored and are null after loading.
            info.AddValue("NetworkNeural", network);
            info.AddValue("UpdateInterval", updateInterval);
        }

        protected TestNeuronalNetwork(SerializationInfo info, StreamingContext context)
            : this()
        {
            network = (NetworkBackPropagation)info.GetValue("NetworkNeural", typeof(NetworkBackPropagation));
            updateInterval = info.GetInt32("UpdateInterval");
        }
        /// <summary>
        /// It loads a binary serialized instance network from disk.
        /// </summary>
        /// <param name="filename"></param>
        public static TestNeuronalNetwork Load(string filename)
        {
            // FileMode.Open throws if the file does not exist.
            using (FileStream fs = new FileStream(filename, FileMode.Open))
            {
                BinaryFormatter b = new BinaryFormatter();
                return (TestNeuronalNetwork)b.Deserialize(fs);
            }
        }
        /// <summary>
        /// It loads a binary serialized instance of an network from stream.
        /// </summary>
        /// <param name="stream"></param>
        public static TestNeuronalNetwork Load(Stream stream)
        {
            // The caller owns the stream; it is not closed here, and reading starts at its current
            // position.
            BinaryFormatter b = new BinaryFormatter();
            return (TestNeuronalNetwork)b.Deserialize(stream);
        }
        /// <summary>
        /// It saves the network binary serialized on disk.
        /// </summary>
        /// <param name="filename"></param>
        public void Save(string filename)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                BinaryFormatter b = new BinaryFormatter();
                b.Serialize(fs, this);
            }
        }
        /// <summary>
        /// It saves the network binary serialized on a stream.
        /// </summary>
        /// <param name="stream"></param>
        public void Save(Stream stream)
        {
            // The stream is left open and positioned after the written object.
            BinaryFormatter b = new BinaryFormatter();
            b.Serialize(stream, this);
        }
    }
}
