// Colours the pixel from the image, zoomed by the uniform zoom.
uniform sampler2D image;
uniform float zoom;
varying vec2 position;

void main()
{
    gl_FragColor = texture2D(image, position * (1.0 + zoom) * 0.5 + 0.5);
}
