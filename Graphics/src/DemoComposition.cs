/*
 * Builds the demo's fixed timeline. Each Shader or Image call creates one layer, initializes it
 * with the screen aspect, wraps it in a single-layer Sequence with start and end times in seconds,
 * and appends it to _timeline. Shader layers render into an offscreen texture and may get extra
 * sampler textures bound. InitTimeline runs from the constructor and again while a saved
 * composition is being deserialized, after the signal manager has been cleared. This lets the
 * layers recreate their signal targets under the same descriptions before the base class restores
 * the saved target-signal pairs.
 */
using System;
using System.Collections.Generic;
using Tao.OpenGl;
using Graphics.TimeLine;
using Graphics.Layers;
using Graphics.Utility;
using Synchronization;
using Synchronization.Signals;
using Synchronization.Sources;

namespace Graphics
{
    /// <summary>
    /// A class that creates the test composition.
    /// </summary>
    [Serializable()]
    public class DemoComposition : Composition
    {
        public const string demoFilename = "Default.composition";
        public const string demoTemporaryFilename = "Temp.composition";
        /// <summary>
        /// Size of the offscreen texture every shader layer renders into. It stays 1024 x 512
        /// whatever the screen aspect is; only the displayed quad is stretched to the aspect.
        /// </summary>
        private const int rtWidth = 1024;
        private const int rtHeight = 512;
        // ****************************************************************
        /// <summary>
        /// Constructor. Creates the composition.
        /// </summary>
        public DemoComposition(float aspect){
            // Must be set before InitTimeline, because every Image and Shader call passes
            // ScreenAspect to the layer's Init.
            _screenAspect = aspect;
            InitTimeline();
        }

        /// <summary>
        /// Sequences may overlap: "Meet Funkybrot" runs from 64 to 100 s while "Share love" starts
        /// at 84 s. The last sequence ends at 208 s, whereas playback stops only once the time
        /// passes Length, which is 500 by default in the base class.
        /// </summary>
        protected override void InitTimeline() {
            _timeline = new TimeLine.TimeLine();
            ShaderLayer dancertrap = Shader("Intro dancer", 0f, 40f, "FSIntroTexTrap.glsl");
            // Texture units are handed out per layer in call order, so this first sampler gets
            // unit 0. If the shader has no sampler named "image", the call only prints a message.
            dancertrap.SetTextureParameter("disk.png", Gl.GL_TEXTURE_2D, "image");
            Image("Intro texture", 0f, 42f, "text_break_dance_not_hearts.png");
            Image("text: pelbevex", 0f, 16f, "text_pelbevex.png");
            Image("text: presents", 1f, 16f, "text_presents.png");
            Image("text: break dance", 16f, 32, "text_break_dance.png");
            Image("text: not hearts", 16f, 32f, "text_not_hearts.png");

            ShaderLayer shake = Shader("Shake ass", 40f, 48f, "FSStripesAverage.glsl");
            shake.SetTextureParameter("palette_funky_spring_light.png", Gl.GL_TEXTURE_1D, "palette");
            Image("text: shake ass", 40f, 48f, "text_shake_ass.png");

            ShaderLayer background = Shader("Halonen background", 48f, 64f, "FSPointTrapAverage.glsl");
            background.SetTextureParameter("palette_funky_stripes2.png", Gl.GL_TEXTURE_1D, "palette");
            Image("Meet halonen", 47.5f, 64f, "halonen_alpha_funky.png");
            Image("text: meet president", 48f, 56f, "text_meet_president.png");
            Image("text: shes funky", 56f, 60f, "text_shes_funky.png");

            ShaderLayer brot = Shader("Meet Funkybrot", 64f, 100f, "FSPointTrap.glsl");
            brot.SetTextureParameter("palette_golden_dancer.png", Gl.GL_TEXTURE_1D, "palette");
            Image("text: meet funkybrot", 64f, 72f, "text_meet_funkybrot.png");
            Image("text: shes fucked up", 72f, 76f, "text_shes_so_fucked.png");
            
            ShaderLayer heartdancer = Shader("Share love", 84f, 116f, "FSLoveTextureTrap.glsl");
            heartdancer.SetTextureParameter("heart.png", Gl.GL_TEXTURE_2D, "image");
            Image("text: share love", 87f, 96.5f, "text_share_love.png");
            Image("text: love is fun", 100f, 108f, "text_love_is_fun.png");
            Image("text: love is free", 100f, 116f, "text_love_is_free.png");

            ShaderLayer stripes = Shader("Julia stripes", 116f, 132f, "FSStripesJulia.glsl");
            stripes.SetTextureParameter("palette_funky_spring_light.png", Gl.GL_TEXTURE_1D, "palette");
            Image("text: wtf is that", 116f, 124f, "text_wtf.png");
            Image("text: looks strange", 124f, 132f, "text_looks_strange.png");

            ShaderLayer creditsnow = Shader("Credits dancer", 132f, 156f, "FSTextureTrap.glsl");
            creditsnow.SetTextureParameter("star_orange.png", Gl.GL_TEXTURE_2D, "image");
            Image("text: credits music", 136f, 146.5f, "text_music.png");
            Image("text: credits code", 140f, 147f, "text_code.png");    
            Image("text: credits graphics", 144f, 147.5f, "text_graphics.png");    
            Image("Headspin Halonen", 148f, 156f, "halonen_alpha_funky.png");
            Image("text: headspin", 148f, 152f, "text_headspin.png");

            ShaderLayer buttspin = Shader("Buttspin Funkybrot", 156f, 164, "FSPointTrap.glsl");
            buttspin.SetTextureParameter("palette_golden_dancer.png", Gl.GL_TEXTURE_1D, "palette");
            Image("text: buttspin", 156f, 160, "text_buttspin.png");

            ShaderLayer lovefinalehart = Shader("All dancing hearts", 164f, 208f, "FSLoveTextureTrap.glsl");
            lovefinalehart.SetTextureParameter("heart.png", Gl.GL_TEXTURE_2D, "image");
            Image("All dancing Halonen", 164f, 196f, "halonen_alpha_funky.png");
            Image("text: president <3 brot", 172f, 180f, "text_president_loves.png");
            // This is the only layer using FillScreen; the other Image calls fall back to
            // FillEdge.
            Image("Text: Rakkauden kesa", 194f, 208f, "rakkauden_kesa.png", ImageLayer.ImageLayout.FillScreen);

            GraphicsUtils.CheckOpenGlError("end of InitDemo");
        }

        private ImageLayer Image(string description, float startTime, float endTime, string filename, ImageLayer.ImageLayout layout) {
            ImageLayer imagelayer = new ImageLayer(description);
            imagelayer.Init(ScreenAspect, filename, layout);
            _timeline.AddSequence(CreateSequenceFromLayer(imagelayer, startTime, endTime));
            return imagelayer;
        }

        private ImageLayer Image(string description, float startTime, float endTime, string filename) {
            return Image(description, startTime, endTime, filename, ImageLayer.ImageLayout.FillEdge);
        }

        /// <summary>
        /// The description prefixes every target this layer registers: one for transparency and one
        /// for each float uniform of the shader, e.g. "Shake ass: transparency". Renaming a layer
        /// keeps the saved pairings for its targets from being restored on load.
        /// </summary>
        private ShaderLayer Shader( string description, float startTime, float endTime, string filename) {
            ShaderLayer shaderlayer = new ShaderLayer(description);
            // ShaderLayer.Init takes the file name before the screen aspect, the reverse of
            // ImageLayer.Init.
            shaderlayer.Init(filename, ScreenAspect, rtWidth, rtHeight);
            _timeline.AddSequence(CreateSequenceFromLayer(shaderlayer, startTime, endTime));
            return shaderlayer;
        }

        /// <summary>
        /// Wraps exactly one layer in a sequence, using the same seconds that playback passes to
        /// Render.
        /// </summary>
        private Sequence CreateSequenceFromLayer(Layer layer, float startTime, float endTime) {
            Sequence sequence = new Sequence();
            sequence.StartTime = startTime;
            sequence.EndTime = endTime;
            List<Layer> layerList = new List<Layer>();
            layerList.Add(layer);
            sequence.Layers = layerList;
            return sequence;
        }

        /// <summary>
        /// On deserializing, clear the composition (keep manager static
        /// fields) initializing and reloading it with loaded signals
        /// and targets.
        /// </summary>
        /// <param name="context">Context (not needed)</param>
        [System.Runtime.Serialization.OnDeserializing]
        void Loading(System.Runtime.Serialization.StreamingContext context) {
            // Runs before the fields are read, and a formatter does not call the constructor, so
            // the counter reset and the rebuild of the non-serialized _timeline happen here.
            // Clearing the manager first drops the previous composition's targets and signals.
            // InitTimeline then registers fresh targets for the base class's OnDeserialized step
            // to match by description.
            Identifiable.NameCount = 0;
            SignalManager.Instance.ClearTargets();            
            SignalManager.Instance.ClearSignals();
            this.InitTimeline();        
        }

    } // class DemoComposition
}
