// Colours the pixel from the palette by its distance from the centre, moved by the uniform shift.
uniform sampler1D palette;
uniform float shift;
varying vec2 position;

void main()
{
    gl_FragColor = texture1D(palette, length(position) + shift);
}
